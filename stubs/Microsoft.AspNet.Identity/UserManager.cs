// Stand-in for ASP.NET Identity 2's UserManager (Microsoft.AspNet.Identity), which is not served.
// Passwords are hashed by the served Microsoft.Extensions.Identity.Core in its Identity 2 format.
using System;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.Extensions.Options;

namespace Microsoft.AspNet.Identity
{
    /// <summary>
    /// Creates users in a store after checking the user name and the password.
    /// </summary>
    public class UserManager<TUser> where TUser : IdentityUser
    {
        /// <summary>
        /// The shortest password accepted, as in Identity 2's default.
        /// </summary>
        private const int RequiredPasswordLength = 6;
        private readonly UserStore<TUser> _store;
        private readonly Microsoft.AspNetCore.Identity.PasswordHasher<TUser> _passwordHasher =
            new Microsoft.AspNetCore.Identity.PasswordHasher<TUser>(Options.Create(new Microsoft.AspNetCore.Identity.PasswordHasherOptions
            {
                CompatibilityMode = Microsoft.AspNetCore.Identity.PasswordHasherCompatibilityMode.IdentityV2
            }));

        public UserManager(UserStore<TUser> store)
        {
            _store = store;
        }

        /// <summary>
        /// Refuses an empty or taken user name and a too short password; otherwise stores the user
        /// with the password's hash and a new security stamp.
        /// </summary>
        public IdentityResult Create(TUser user, string password)
        {
            if (string.IsNullOrWhiteSpace(user.UserName))
            {
                return new IdentityResult("Name cannot be null or empty.");
            }
            if (_store.FindByName(user.UserName) != null)
            {
                return new IdentityResult("Name " + user.UserName + " is already taken.");
            }
            if (string.IsNullOrEmpty(password) || password.Length < RequiredPasswordLength)
            {
                return new IdentityResult("Passwords must be at least " + RequiredPasswordLength + " characters.");
            }
            user.PasswordHash = _passwordHasher.HashPassword(user, password);
            user.SecurityStamp = Guid.NewGuid().ToString();
            _store.Create(user);
            return IdentityResult.Success;
        }
    }
}
