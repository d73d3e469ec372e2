using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class AspUser
    {
        /// <summary>
        /// Starts with empty roles, claims, logins, customers and environments so they can be
        /// linked before the user is saved.
        /// </summary>
        public AspUser()
        {
            this.AspRoles = new HashSet<AspRole>();
            this.AspUserClaims = new HashSet<AspUserClaim>();
            this.AspUserLogins = new HashSet<AspUserLogin>();
            this.Customers = new HashSet<Customer>();
            this.Environments = new HashSet<Environment>();
        }

        public string Id { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Written by the identity user manager; never the plain password.
        /// </summary>
        public string PasswordHash { get; set; }
        public string SecurityStamp { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }

        public virtual ICollection<AspRole> AspRoles { get; set; }
        public virtual ICollection<AspUserClaim> AspUserClaims { get; set; }
        public virtual ICollection<AspUserLogin> AspUserLogins { get; set; }
        public virtual ICollection<Customer> Customers { get; set; }
        public virtual ICollection<Environment> Environments { get; set; }
    }
}
