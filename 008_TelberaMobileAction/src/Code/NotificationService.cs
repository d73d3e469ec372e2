/*
 * Static wrapper over a platform notification service that is fetched on first use and cached.
 * Notifications are shown with the application icon added.
 */
using Telbera.Common.Code;
using Telbera.MobileAction.DependencyService;

namespace Telbera.MobileAction.Code
{
    public class NotificationService
    {
        private static INotificationService _instance;
        /// <summary>
        /// A null lookup result is not cached, so the lookup is tried again on the next access.
        /// </summary>
        public static INotificationService Instance => _instance ?? (_instance = Xamarin.Forms.DependencyService.Get<INotificationService>());

        public static void ShowNotification(string title, string message)
        {
            Instance.ShowNotification(title, message, CommonOperations.GetAppIcon());
        }

        public static void Initialize()
        {
            Instance.Initialize();
        }
    }
}
