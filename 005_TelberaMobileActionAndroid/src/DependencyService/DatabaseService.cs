using Telbera.MobileAction.DependencyService;

namespace Telbera.MobileAction.Android.DependencyService
{
    /// <summary>
    /// Interface to provide local storage for sqlite database
    /// </summary>
    public class DatabaseService : IDatabaseService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseService"/> class.
        /// </summary>
        public DatabaseService()
        {
        }
    }
}
