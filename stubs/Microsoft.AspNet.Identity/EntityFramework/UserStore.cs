// Stand-in for ASP.NET Identity 2's UserStore (Microsoft.AspNet.Identity.EntityFramework), which is not served.
using System.Data.Entity;
using System.Linq;

namespace Microsoft.AspNet.Identity.EntityFramework
{
    /// <summary>
    /// Keeps users in the given context's user set.
    /// </summary>
    public class UserStore<TUser> where TUser : IdentityUser
    {
        private readonly DbContext _context;

        public UserStore(DbContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The user with this name, compared without regard to case, or null.
        /// </summary>
        public TUser FindByName(string userName)
        {
            var upperName = userName.ToUpperInvariant();
            return _context.Set<TUser>().FirstOrDefault(u => u.UserName.ToUpper() == upperName);
        }

        public void Create(TUser user)
        {
            _context.Set<TUser>().Add(user);
            _context.SaveChanges();
        }
    }
}
