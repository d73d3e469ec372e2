using Microsoft.AspNet.Identity.EntityFramework;

namespace Telbera.MobileAction.DAL.UserManager
{
    /// <summary>
    /// Identity user stored in AspUsers, with the person's first and last name.
    /// </summary>
    public class ApplicationUser : IdentityUser
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
