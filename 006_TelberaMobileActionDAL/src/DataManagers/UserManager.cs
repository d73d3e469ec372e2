/*
 * Creates ASP.NET Identity users in the database named by the connection string given at
 * construction. It reports the outcome through IsSuccess and ErrorMessage instead of throwing.
 * Each CreateNewUser call builds its own ApplicationDbContext, user store and
 * ApplicationUserManager.
 */
using Telbera.MobileAction.DAL.UserManager;
namespace Telbera.MobileAction.DAL.DataManagers
{
    public class UserManager
    {
        private string _connectionString = string.Empty;
        public UserManager(string connectionString)
        {
            _connectionString = connectionString;
        }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }

        public void CreateNewUser(string email, string password, string firstName, string lastName)
        {
            // Clearing the message first keeps text from an earlier call off this one. IsSuccess
            // needs no reset because every path below sets it.
            ErrorMessage = string.Empty;
            try
            {
                ApplicationUser newUser = new ApplicationUser { UserName = email, Email = email };
                newUser.FirstName = firstName;
                newUser.LastName = lastName;
                var result = new ApplicationUserManager(new Microsoft.AspNet.Identity.EntityFramework.UserStore<ApplicationUser>(new ApplicationDbContext(_connectionString))).Create(newUser, password);
                if (result?.Succeeded ?? false)
                {
                    IsSuccess = result.Succeeded;
                }
                else
                {
                    IsSuccess = false;
                    if (result.Errors != null)
                    {
                        foreach (var error in result.Errors)
                        {
                            // System.Environment is written out because the DAL's own Environment
                            // entity would otherwise be found first. Two errors "A" and "B" give
                            // "A", a newline, "B", a newline.
                            ErrorMessage = ErrorMessage + error + System.Environment.NewLine;
                        }
                    }
                }
            }
            catch (System.Exception exception)
            {
                IsSuccess = false;
                // If there is an inner message, the text is "Error : " plus both messages, one per
                // line. If there is only an outer message, it is "Error : " plus that message. If
                // the message is empty, the fixed fallback text is used.
                ErrorMessage = !string.IsNullOrEmpty(exception?.Message)? !string.IsNullOrEmpty(exception.InnerException?.Message)? "Error : " + exception.Message + System.Environment.NewLine + exception.InnerException.Message : "Error : " + exception.Message : "Couldn't create new user due to some technical errors";
            }
        }
    }
}
