// Stand-in for ASP.NET Identity 2's entities (Microsoft.AspNet.Identity.EntityFramework), which are not served.
using System;

namespace Microsoft.AspNet.Identity.EntityFramework
{
    /// <summary>
    /// A user; the id is a new GUID string.
    /// </summary>
    public class IdentityUser
    {
        public IdentityUser()
        {
            Id = Guid.NewGuid().ToString();
        }

        public string Id { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string PasswordHash { get; set; }
        public string SecurityStamp { get; set; }
    }

    /// <summary>
    /// Unlike ASP.NET Identity 2, whose IdentityRole constructor assigns a new GUID string, this
    /// stub leaves Id null until set.
    /// </summary>
    public class IdentityRole
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }

    public class IdentityUserRole
    {
        public string UserId { get; set; }
        public string RoleId { get; set; }
    }

    public class IdentityUserClaim
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public string ClaimType { get; set; }
        public string ClaimValue { get; set; }
    }

    public class IdentityUserLogin
    {
        public string LoginProvider { get; set; }
        public string ProviderKey { get; set; }
        public string UserId { get; set; }
    }
}
