// Stand-in for ASP.NET Identity 2's IdentityDbContext (Microsoft.AspNet.Identity.EntityFramework), which is not served.
using System.Data.Entity;

namespace Microsoft.AspNet.Identity.EntityFramework
{
    /// <summary>
    /// Code-first context over the user, role, user-role, claim and login entities.
    /// </summary>
    public class IdentityDbContext<TUser> : DbContext where TUser : IdentityUser
    {
        /// <summary>
        /// throwIfV1Schema is accepted for its callers; the stand-in's tables come from the
        /// caller's own schema, which has no version 1 form to detect.
        /// </summary>
        public IdentityDbContext(string nameOrConnectionString, bool throwIfV1Schema)
            : base(nameOrConnectionString)
        {
        }

        /// <summary>
        /// Adds the identity entities with their keys; the tables keep their default names unless
        /// a derived context renames them.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Entity<TUser>();
            modelBuilder.Entity<IdentityRole>();
            modelBuilder.Entity<IdentityUserRole>().HasKey(r => new { r.UserId, r.RoleId });
            modelBuilder.Entity<IdentityUserClaim>();
            modelBuilder.Entity<IdentityUserLogin>().HasKey(l => new { l.LoginProvider, l.ProviderKey, l.UserId });
        }
    }
}
