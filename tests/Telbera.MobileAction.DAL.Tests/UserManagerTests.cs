/*
 * Creates users through the data-access user manager on a temporary database. It then opens the
 * entity model on the same file to check the stored user, verify the password hash with ASP.NET
 * Core Identity's hasher, and link a role. The manager reports each call's outcome in IsSuccess
 * and ErrorMessage, which the test reads after every CreateNewUser.
 */
using System.Linq;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Options;
using Xunit;

namespace Telbera.MobileAction.DAL.Tests
{
    public class UserManagerTests
    {
        [X64Fact]
        public void CreateNewUserStoresAHashedPasswordAndRefusesAShortPasswordOrATakenName()
        {
            using (var db = new TestDatabase())
            {
                var manager = new DataManagers.UserManager(db.ConnectionString);

                manager.CreateNewUser("ann@example.com", "Secret1!", "Ann", "Lee");
                // ErrorMessage is passed as the assertion's message, so a failure shows why the
                // user was refused.
                Assert.True(manager.IsSuccess, manager.ErrorMessage);

                // Five characters is one short of the six-character minimum; the expected message
                // ends with a newline.
                manager.CreateNewUser("bob@example.com", "12345", "Bob", "Lee");
                Assert.False(manager.IsSuccess);
                Assert.Equal("Passwords must be at least 6 characters." + System.Environment.NewLine, manager.ErrorMessage);

                // The name differs from the first one only in case, yet it is expected to be
                // refused as taken.
                manager.CreateNewUser("ANN@example.com", "Secret2!", "Ann", "Lee");
                Assert.False(manager.IsSuccess);
                Assert.Contains("is already taken", manager.ErrorMessage);

                // The user is seen through the model, and a role is linked to it there.
                using (var context = new MobileActionDbEntities(db.ConnectionString))
                {
                    // Single confirms that the two refused calls stored nothing.
                    var user = context.AspUsers.Single();
                    // The email is also expected as the user name.
                    Assert.Equal(new[] { "ann@example.com", "ann@example.com", "Ann", "Lee" }, new[] { user.UserName, user.Email, user.FirstName, user.LastName });
                    // The hash is checked in IdentityV2 compatibility mode, the format the test
                    // expects CreateNewUser to write.
                    var hasher = new PasswordHasher<AspUser>(Options.Create(new PasswordHasherOptions { CompatibilityMode = PasswordHasherCompatibilityMode.IdentityV2 }));
                    Assert.Equal(PasswordVerificationResult.Success, hasher.VerifyHashedPassword(user, user.PasswordHash, "Secret1!"));
                    // The role is saved through this context and read through a second one, so the
                    // final check sees what reached the database.
                    user.AspRoles.Add(new AspRole { Id = "1", Name = "SuperAdmin" });
                    context.SaveChanges();
                }
                using (var context = new MobileActionDbEntities(db.ConnectionString))
                {
                    Assert.Equal("SuperAdmin", context.AspUsers.Single().AspRoles.Single().Name);
                }
            }
        }
    }
}
