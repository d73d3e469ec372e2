using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;

namespace Telbera.MobileAction.DAL.UserManager
{
    /// <summary>
    /// Identity user manager for ApplicationUser, with the default user name and password rules.
    /// </summary>
    public class ApplicationUserManager : UserManager<ApplicationUser>
    {
        public ApplicationUserManager(UserStore<ApplicationUser> store)
            : base(store)
        {
        }
    }
}
