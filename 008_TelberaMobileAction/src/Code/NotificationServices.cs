/*
 * Resolves one INotificationService from the MAUI DependencyService on first use and caches it.
 * The static methods forward to it, and ShowNotification adds the app icon from CommonOperations.
 */
using Telbera.MobileAction.DependencyService;

namespace Telbera.MobileAction.Code;
public class NotificationServices
{
    private static INotificationService _instance;

    public static INotificationService Instance => _instance ?? (_instance = Microsoft.Maui.Controls.DependencyService.Get<INotificationService>());

    public static void ShowNotification(string title, string message)
    {
        Instance.ShowNotification(title, message, CommonOperations.GetAppIcon());
    }

    public static void Initialize()
    {
        Instance.Initialize();
    }
}
