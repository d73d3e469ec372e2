/*
 * Launcher activity that shows the splash theme, handles push notification and app-link intents,
 * then starts MainActivity. OnCreate first copies notification fields from the intent's "action"
 * extra into static fields of PushNotificationFirebaseMessagingService. It then hands the raw
 * extra to the push action service and carries a view link over to the MainActivity intent. After
 * initializing Forms, dialogs and the app, it starts MainActivity once the splash delay has
 * passed. OnNewIntent repeats the notification handling for intents delivered while the activity
 * runs, and OnSuccess stores the FCM token on the installation service.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Android.DependencyService;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Models;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Tasks;
using Android.OS;
using Android.Runtime;
using Newtonsoft.Json;
using Plugin.Permissions;
using Xamarin.Forms.Platform.Android;

namespace Telbera.MobileAction.Android
{
    /// <summary>
    /// NoHistory drops this activity from the back stack once it is left, so Back from MainActivity
    /// does not return here. Handling orientation and size changes keeps rotation from recreating
    /// the activity and scheduling a second start.
    /// </summary>
    [Activity(MainLauncher = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize, Theme = "@style/Theme.Splash", NoHistory = true)]
    [IntentFilter(new[] { Intent.ActionView }, DataScheme = "https", DataHost = "applink.telbera.com", DataPathPrefix = "/", Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, AutoVerify = true)]
    public class SplashActivity : Activity, IOnSuccessListener
    {
        IDeviceInstallationService _deviceInstallationService;
        IPushNotificationActionService _notificationActionService;
        // Both services are resolved from ServiceContainer on first use and cached in their
        // backing fields.
        IPushNotificationActionService NotificationActionService =>
            _notificationActionService ?? (_notificationActionService = ServiceContainer.Resolve<IPushNotificationActionService>());
        IDeviceInstallationService DeviceInstallationService =>
            _deviceInstallationService ?? (_deviceInstallationService = ServiceContainer.Resolve<IDeviceInstallationService>());
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            CreateNotificationFromIntent(Intent);
            ProcessNotificationActions(Intent);
            var action = Intent.Action;
            var dataString = Intent.DataString;
            var intent = new Intent(this, typeof(MainActivity));

            // Only a VIEW intent with non-blank data, such as an app link, passes its action and
            // data on; a plain launcher start gives MainActivity a bare intent.
            if (Intent.ActionView == action && !string.IsNullOrWhiteSpace(dataString))
            {
                intent.SetAction(Intent.ActionView);
                intent.SetData(Intent.Data);
            }
            Xamarin.Forms.Forms.Init(this, bundle);
            Functions.SafeCall(() => UserDialogs.Init(this));
            App.Initialize();
            // Adds a callback that accepts a server certificate only when SslPolicyErrors.None is
            // reported.
            ServicePointManager.ServerCertificateValidationCallback += (sender, certificate, chain, errors) => errors == SslPolicyErrors.None;
            Xamarin.Forms.Forms.ViewInitialized += delegate
            {
            };
            // MainActivity is started once after the splash delay, with the link data.
            System.Threading.Tasks.Task.Delay(Code.Application.Instance.SplashScreenTime).ContinueWith(task => { StartActivity(intent); });
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] global::Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Forwards the result to Plugin.Permissions so that its pending permission requests
            // complete.
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            ProcessNotificationActions(intent);
            CreateNotificationFromIntent(intent);
        }
        void CreateNotificationFromIntent(Intent intent)
        {
            if (intent?.Extras != null)
            {
                var action = intent.GetStringExtra("action");
                if (action != null)
                {
                    // Both names are read before anything is assigned, so malformed JSON, an empty
                    // list or a missing name leaves every static field unchanged. The exception is
                    // swallowed.
                    try
                    {
                        // The extra holds the JSON of a notification. The first list entry must exist
                        // and must have a PageName and an AppName, or the payload is ignored.
                        var notification = JsonConvert.DeserializeObject<NotificationData>(action);
                        var pageName = notification.Notification[0].PageName.ToString();
                        var appName = notification.AppName.ToString();
                        PushNotificationFirebaseMessagingService.PushNotificationPageName = pageName;
                        PushNotificationFirebaseMessagingService.PushNotificationAppName = appName;
                        PushNotificationFirebaseMessagingService.OpenPages = notification.Notification[0].OpenPage;
                        // The whole JSON string is kept as well as the fields picked out of it.
                        PushNotificationFirebaseMessagingService.PushNotificationMessage = action;
                    }
                    catch
                    {
                    }
                }
            }
        }
        void ProcessNotificationActions(Intent intent)
        {
            try
            {
                if (intent != null)
                {
                    // A missing or empty "action" extra triggers nothing, and any exception from
                    // the action service is swallowed.
                    if (intent.HasExtra("action"))
                    {
                        var action = intent.GetStringExtra("action");
                        if (!string.IsNullOrEmpty(action))
                        {
                            NotificationActionService.TriggerAction(action);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // The result arrives as a plain Java object, so its Java getToken method is called
            // through reflection. The returned object is then turned into a string for Token.
            var deviceToken = result.Class.GetMethod("getToken").Invoke(result);
            DeviceInstallationService.Token = deviceToken.ToString();
        }
    }
}
