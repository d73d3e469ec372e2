/*
 * Sets up the ASP.NET Identity context that UserManager uses to create users. It points Identity's
 * user, role, user-role, claim and login types at the tables named below.
 */
using Microsoft.AspNet.Identity.EntityFramework;

namespace Telbera.MobileAction.DAL.UserManager
{

    public class IdentityModels
    {
    }

    public class ApplicationDbContext : IdentityDbContext<ApplicationUser>
    {
        /// <summary>
        /// With throwIfV1Schema set to true, Identity checks the database on creation and throws if
        /// it finds the older version 1 schema.
        /// </summary>
        public ApplicationDbContext(string connectionString)
            : base(connectionString, throwIfV1Schema: true)
        {
        }

        public static ApplicationDbContext Create(string connectionString)
        {
            return new ApplicationDbContext(connectionString);
        }

        // Specify your default tables for identity manager. The below tables refers to tables in MobileActionDbEntities DB
        protected override void OnModelCreating(System.Data.Entity.DbModelBuilder modelBuilder)
        {
            // The base call comes first so these ToTable names replace Identity's default
            // AspNet-prefixed table names.
            base.OnModelCreating(modelBuilder);
            modelBuilder.Entity<ApplicationUser>().ToTable("AspUsers", "dbo");
            modelBuilder.Entity<IdentityRole>().ToTable("AspRoles", "dbo");
            modelBuilder.Entity<IdentityUserRole>().ToTable("AspUserRoles", "dbo");
            modelBuilder.Entity<IdentityUserClaim>().ToTable("AspUserClaims", "dbo");
            modelBuilder.Entity<IdentityUserLogin>().ToTable("AspUserLogins", "dbo");
        }       
    }
}
