using System;
using Newtonsoft.Json;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Common.Code;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Views;
using Xamarin.Forms;

namespace Telbera.MobileAction
{
    /// <summary>
    /// The application the platform host loads. It opens on the splash page, inside a navigation page,
    /// and holds the default theme's resources until a saved theme replaces them.
    /// </summary>
    public class App : Xamarin.Forms.Application
    {
        /// <summary>
        /// Raised from OnResume, when the app comes back to the foreground.
        /// </summary>
        public event EventHandler OnResumeHandler;

        /// <summary>
        /// pageName, appName and notification come from a tapped push notification and are empty
        /// otherwise; the notification's tags go to the splash page with the page name.
        /// </summary>
        public App(string pageName, string appName, string notification, bool isClientSessionExpired)
        {
            PushNotificationActionService.PushNotificationPageName = pageName ?? string.Empty;
            PushNotificationActionService.PushNotificationAppName = appName ?? string.Empty;
            PushNotificationActionService.PushNotificationMessage = notification ?? string.Empty;
            PushNotificationActionService.TagNames = string.IsNullOrEmpty(notification) ? null : JsonConvert.DeserializeObject<NotificationDetails>(notification)?.Tags;

            // The default theme, as for an empty saved theme definition.
            Resources = AdjustThemes.AdjustTheme(string.Empty, "DefaultTheme");
            MainPage = new NavigationPage(new Splash(pageName, PushNotificationActionService.TagNames, isClientSessionExpired));
        }

        /// <summary>
        /// Called by the platform at launch, before anything reads the settings or the application
        /// state: registers the push notification services, makes the application state with the saved
        /// configuration, starts crash reporting with its secret, if any, and sets up local notifications.
        /// </summary>
        public static void Initialize()
        {
            ServiceContainer.Register<IPushNotificationActionService>(() => new PushNotificationActionService());
            ServiceContainer.Register<INotificationRegistrationService>(() => new NotificationRegistrationService());

            Code.Application.Instance.Configuration = AppConf.Parse(SettingsService.LoadSettings("Configuration")) ?? new AppConf();
            if (!string.IsNullOrEmpty(Code.Application.Instance.Configuration.AppSecret))
            {
                CrashesService.Initialize(Code.Application.Instance.Configuration.AppSecret);
            }

            Code.NotificationService.Initialize();
        }

        protected override void OnResume()
        {
            base.OnResume();
            OnResumeHandler?.Invoke(this, EventArgs.Empty);
        }
    }
}
