/*
 * Hosts the Xamarin.Forms app as its Android activity and routes platform callbacks into shared
 * code. OnCreate initializes Firebase, the service bootstrap, Xamarin libraries and permissions.
 * It then loads App only when a push notification page name is already stored in the static fields
 * of PushNotificationFirebaseMessagingService. Notification intents, at creation or through
 * OnNewIntent, fill those static fields from a JSON "NotificationMessage" extra or trigger an
 * "action" extra through the action service. Recorder and file picker results come back through
 * OnActivityResult and complete the TaskCompletionSource properties that callers set before
 * starting those activities, while the Firebase token arrives later in OnSuccess.
 */
using System;
using System.Threading.Tasks;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

using Telbera.Common;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Android.DependencyService;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Models;

using Firebase;
using Firebase.Iid;

using Android.Gms.Tasks;

using Microsoft.Identity.Client;
using Microsoft.IdentityModel.Clients.ActiveDirectory;

using Newtonsoft.Json;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

using Xamarin.Essentials;

using ZXing.Net.Mobile.Android;
using Acr.UserDialogs;
using Matcha.BackgroundService.Droid;
using Plugin.Permissions;
using System.IO;
using Plugin.CurrentActivity;

namespace Telbera.MobileAction.Android
{
    /// <summary>
    /// SingleTask keeps one instance, so an intent sent while it runs arrives in OnNewIntent rather
    /// than a fresh OnCreate; the listed configuration changes, rotation and screen size, do not
    /// recreate the activity.
    /// </summary>
    [Activity(Theme = "@style/MainTheme", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, LaunchMode = LaunchMode.SingleTask)]
    public class MainActivity : FormsAppCompatActivity, IOnSuccessListener
    {
       /// <summary>
       /// Request codes matched in OnActivityResult; the permission request in OnCreate also passes
       /// 0, but its answer goes to OnRequestPermissionsResult, not OnActivityResult.
       /// </summary>
       public const int RequestRecording = 0;
        public const int RequestFilePicker = 1;

        /// <summary>
        /// Completed in OnActivityResult; a caller must assign a fresh, pending source before
        /// starting the recorder or picker, because SetResult there expects one to exist and not be
        /// completed yet.
        /// </summary>
        public TaskCompletionSource<AudioRecorderResult> AudioRecorderTaskCompletionSource { get; set; }
        public TaskCompletionSource<Attachment> FilePickerTaskCompletionSource { get; set; }

        private IPushNotificationActionService _notificationActionService;
        /// <summary>
        /// Resolved from ServiceContainer on first use and then cached; only
        /// ProcessNotificationActions reads it.
        /// </summary>
        private IPushNotificationActionService NotificationActionService
        {
            get
            {
                return _notificationActionService ??= ServiceContainer.Resolve<IPushNotificationActionService>();
            }
        }

        IDeviceInstallationService _deviceInstallationService;
        /// <summary>
        /// Lazily resolved and cached like the action service; first read in OnCreate and written
        /// by OnSuccess when the Firebase token arrives.
        /// </summary>
        IDeviceInstallationService DeviceInstallationService
        {
            get
            {
                return _deviceInstallationService ?? (_deviceInstallationService = ServiceContainer.Resolve<IDeviceInstallationService>());
            }
        }

        protected override void OnCreate(Bundle bundle)
        {

            // Firebase is initialized before base.OnCreate and before the instance id request
            // below, which reads FirebaseApp.Instance.
            FirebaseApp.InitializeApp(this);
            BackgroundAggregator.Init(this);

            base.OnCreate(bundle);


            // Bootstrap.Begin receives a factory for the Android DeviceInstallationService before
            // the property below first resolves the service.
            Bootstrap.Begin(() => new DeviceInstallationService());

            if (DeviceInstallationService.NotificationsSupported)
            {
                // The token comes back later through this activity's OnSuccess; nothing here waits
                // for it.
                FirebaseInstanceId.GetInstance(FirebaseApp.Instance).GetInstanceId().AddOnSuccessListener(this);
             }

            // Xamarin.Essentials and Xamarin.Forms are set up before LoadApplication, which needs
            // Forms initialized.
            Xamarin.Essentials.Platform.Init(this, bundle);

            Xamarin.Forms.Forms.Init(this, bundle);

            Functions.SafeCall(() =>
                UserDialogs.Init(this));

            // The session check starts here, but its Result is read, blocking until it finishes,
            // only when a stored page name exists.
            var isClientSessionExpired = Code.CloudClient.Instance.IsClientSessionExpired();

            // App is loaded here only when an earlier notification left a page name in the static
            // fields; it receives that page, the app name, the raw payload and the session state.
            if (PushNotificationFirebaseMessagingService.PushNotificationPageName != null)
            {
                LoadApplication(new App(PushNotificationFirebaseMessagingService.PushNotificationPageName,
                    PushNotificationFirebaseMessagingService.PushNotificationAppName,
                    PushNotificationFirebaseMessagingService.Notification,
                    isClientSessionExpired.Result));
            }

            ProcessNotificationActions(Intent);

            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);

            ZXing.Net.Mobile.Forms.Android.Platform.Init();

            // The request runs only when none of the eight permissions is granted: every test must
            // be true for the && chain to pass, so one granted permission, say Camera, skips the
            // request for all the others.
            if (CheckSelfPermission(global::Android.Manifest.Permission.ReadExternalStorage) != Permission.Granted
                && CheckSelfPermission(global::Android.Manifest.Permission.WriteExternalStorage) != Permission.Granted
                && CheckSelfPermission(global::Android.Manifest.Permission.AccessCoarseLocation) != Permission.Granted
                && CheckSelfPermission(global::Android.Manifest.Permission.AccessFineLocation) != Permission.Granted
                && CheckSelfPermission(global::Android.Manifest.Permission.ReadContacts) != Permission.Granted
                && CheckSelfPermission(global::Android.Manifest.Permission.RecordAudio) != Permission.Granted
                && CheckSelfPermission(global::Android.Manifest.Permission.AccessMediaLocation) != Permission.Granted
                && CheckSelfPermission(global::Android.Manifest.Permission.Camera) != Permission.Granted)
            {
                RequestPermissions(new string[] {
                    global::Android.Manifest.Permission.ReadExternalStorage,
                    global::Android.Manifest.Permission.WriteExternalStorage,
                    global::Android.Manifest.Permission.AccessCoarseLocation,
                    global::Android.Manifest.Permission.AccessFineLocation,
                    global::Android.Manifest.Permission.ReadContacts,
                    global::Android.Manifest.Permission.RecordAudio,
                    global::Android.Manifest.Permission.AccessMediaLocation,
                    global::Android.Manifest.Permission.Camera
                }, 0);
            }

            // MSAL gets the activity tracked by the CurrentActivity plugin as the parent window
            // for interactive sign-in.
            MsalAuthentication.ParentWindow = Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;

            Xamarin.Essentials.Platform.Init(this, bundle);

            // Copies any notification payload of the launch intent into the static fields; this
            // comes after the App load decision above.
            CreateNotificationFromIntent(this.Intent);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Permission answers are also handed to Plugin.Permissions so its pending permission
            // requests can finish.
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        private string GetFilePathFromUri(global::Android.Net.Uri uri)
        {
            string path;

            var uriString = uri.ToString();
            if (uriString.StartsWith("file://"))
            {
                path = uriString;
            }
            else
            {
                var cursor = ContentResolver.Query(uri, null, null, null, null);

                cursor.MoveToFirst();

                var idx = cursor.GetColumnIndex("_data");
                path = cursor.GetString(idx);
            }

            return path;
        }

        private string GetFileNameFromUri(global::Android.Net.Uri uri)
        {
            string fileName;

            var uriString = uri.ToString();
            if (uriString.StartsWith("file://"))
            {
                fileName = Path.GetFileName(uriString);
            }
            else
            {
                var cursor = ContentResolver.Query(uri, null, null, null, null);

                cursor.MoveToFirst();

                var idx = cursor.GetColumnIndex("_display_name");
                fileName = cursor.GetString(idx);
            }

            return fileName;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent intent)
        {
            base.OnActivityResult(requestCode, resultCode, intent);

            // Every result, whatever its code, is first passed to the MSAL continuation helper so
            // an interactive sign-in waiting on it can resume.
            AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, intent);
            switch (requestCode)
            {
                case RequestRecording:
                    var audioRecorderResult = new AudioRecorderResult();

                    if (resultCode == Result.Ok)
                    {
                        var uri = intent.Data;
                        if (uri != null)
                        {
                            audioRecorderResult.FilePath = GetFilePathFromUri(uri);
                        }
                    }

                    // An empty path can come from a cancelled recording or a result that belongs
                    // to sign-in. In that case any pending recorder task is completed with the
                    // empty result and the result also goes to the sign-in continuation helper.
                    if (!string.IsNullOrEmpty(audioRecorderResult.FilePath))
                    {
                        // A non-empty path means a recording came back; SetResult here requires
                        // the source to be set and still pending.
                        AudioRecorderTaskCompletionSource.SetResult(audioRecorderResult);
                    }
                    else
                    {
                        AudioRecorderTaskCompletionSource?.TrySetResult(audioRecorderResult);

                        // The client's sign-in mode decides whether MSAL or the ADAL agent helper
                        // receives the result.
                        if (Code.CloudClient.Instance.IsMsalAuthentication)
                        {
                            AuthenticationContinuationHelper.SetAuthenticationContinuationEventArgs(requestCode, resultCode, intent);
                        }
                        else
                        {
                            AuthenticationAgentContinuationHelper.SetAuthenticationAgentContinuationEventArgs(requestCode, resultCode, intent);
                        }
                    }

                    break;
                case RequestFilePicker:
                    Attachment attachment = null;

                    // The attachment stays null for a cancelled pick or missing data, and the
                    // caller receives that null.
                    if (resultCode == Result.Ok)
                    {
                        var uri = intent.Data;
                        if (uri != null)
                        {
                            var fileName = GetFileNameFromUri(uri);

                            byte[] content = null;

                            // A read failure is logged with the connection info; the attachment is
                            // still built with the file name and null content.
                            try
                            {
                                using (var inputStream = ContentResolver.OpenInputStream(uri))
                                using (var memStream = new MemoryStream())
                                {
                                    inputStream.CopyTo(memStream);
                                    content = memStream.ToArray();
                                }
                            }
                            catch (System.Exception e)
                            {
                                CrashesService.TrackInfo(e, Code.CloudClient.Instance.ConnectionInfo.ToDictionary());
                            }

                            attachment = new Attachment(fileName, content);
                        }
                    }

                    // Completed for every picker result, including the null case.
                    FilePickerTaskCompletionSource.SetResult(attachment);

                    break;
                default:
                    // Unknown codes go to base.OnActivityResult a second time, after the call at
                    // the top.
                    base.OnActivityResult(requestCode, resultCode, intent);
                    break;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        /// <summary>
        /// Runs instead of OnCreate when an intent reaches the already running instance; the
        /// payload is parsed the same way as in CreateNotificationFromIntent.
        /// </summary>
        protected override async void OnNewIntent(Intent intent)
        {
            if (intent?.Extras != null)
            {
                var notificationMessage = intent.Extras.GetString("NotificationMessage");
                // Skipped if the extras lack "NotificationMessage" or if the payload has no
                // notification entries.
                var notificationValues = notificationMessage == null ? null : JsonConvert.DeserializeObject<NotificationData>(notificationMessage);
                if (notificationValues?.Notification != null && notificationValues.Notification.Any())
                {
                    // Only the first notification entry sets the page and open page; the raw JSON
                    // string is kept for App.
                    PushNotificationFirebaseMessagingService.PushNotificationPageName = notificationValues.Notification[0].PageName.ToString();
                    PushNotificationFirebaseMessagingService.PushNotificationAppName = notificationValues.AppName.ToString();
                    PushNotificationFirebaseMessagingService.OpenPages = notificationValues.Notification[0].OpenPage;
                    PushNotificationFirebaseMessagingService.Notification = notificationMessage;
                }
            }
            base.OnNewIntent(intent);

            // This class never clears the static fields, so a page name left by an earlier intent
            // also takes this branch and reloads App.
            if (!System.String.IsNullOrWhiteSpace(PushNotificationFirebaseMessagingService.PushNotificationPageName))
            {
                var isClientSessionExpired = await Code.CloudClient.Instance.IsClientSessionExpired();
                // Marks the app as opened from a notification before the new App is built.
                PushNotificationActionService.PushNotificationStatus = true;
                LoadApplication(new App(PushNotificationFirebaseMessagingService.PushNotificationPageName,
                    PushNotificationFirebaseMessagingService.PushNotificationAppName,
                    PushNotificationFirebaseMessagingService.Notification,
                    isClientSessionExpired));
            }
            else
            {
                // Without a page name the intent may still carry an "action" button id or a
                // payload, handled as at creation.
                ProcessNotificationActions(intent);
                CreateNotificationFromIntent(intent);
            }
        }

        /// <summary>
        /// Only copies the payload into the static notification fields; nothing is shown to the
        /// user. It assumes the same "NotificationMessage" shape as OnNewIntent and skips the same
        /// way when it is missing.
        /// </summary>
        private void CreateNotificationFromIntent(Intent intent)
        {
            if (intent?.Extras != null)
            {

                string title1 = intent.Extras.GetString("title");
                string message1 = intent.Extras.GetString("message");
                string notificationMessage=intent.Extras.GetString("NotificationMessage");

                var notificationValues = notificationMessage == null ? null : JsonConvert.DeserializeObject<NotificationData>(notificationMessage);
                if (notificationValues?.Notification != null && notificationValues.Notification.Any())
                {
                    PushNotificationFirebaseMessagingService.PushNotificationPageName = notificationValues.Notification[0].PageName.ToString();
                    PushNotificationFirebaseMessagingService.PushNotificationAppName = notificationValues.AppName.ToString();
                    PushNotificationFirebaseMessagingService.OpenPages = notificationValues.Notification[0].OpenPage;
                    PushNotificationFirebaseMessagingService.Notification = notificationMessage;
                }

            }
        }

        /// <summary>
        /// Wraps the base context in one built from its configuration after SetToDefaults, so
        /// resources resolve with default values such as a font scale of 1 instead of the device
        /// settings; the Configuration created first is replaced by the base's own before the
        /// reset.
        /// </summary>
        protected override void AttachBaseContext(Context @base)
        {
            global::Android.Content.Res.Configuration overrideConfiguration = new global::Android.Content.Res.Configuration();
            overrideConfiguration = @base.Resources.Configuration;

            overrideConfiguration.SetToDefaults();
            Context context = @base.CreateConfigurationContext(overrideConfiguration);

            base.AttachBaseContext(context);
        }

        public override global::Android.Content.Res.Resources Resources
        {
            get
            {
                // Every read resets the configuration of the base resources to defaults, keeping
                // the current display metrics, so callers always see default configuration values.
                var res = base.Resources;

                var configuration = new global::Android.Content.Res.Configuration();
                configuration.SetToDefaults();

                res.UpdateConfiguration(configuration, res.DisplayMetrics);

                return res;
            }
        }

        private void ProcessNotificationActions(Intent intent)
        {
            // Process notification action buttons.
            try
            {
                // Notification buttons put their id in the "action" extra; any exception from the
                // action service is swallowed so a failing action cannot stop OnCreate or
                // OnNewIntent.
                if (intent != null && intent.HasExtra("action"))
                {
                    var actionId = intent.GetStringExtra("action");
                    if (!string.IsNullOrEmpty(actionId))
                    {
                        NotificationActionService.TriggerAction(actionId);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }


        public void OnSuccess(Java.Lang.Object result)
        {
            // Success callback of the GetInstanceId request in OnCreate: the token is read by Java
            // reflection on the result's getToken method and stored on the device installation
            // service.
            var pushChannel = result.Class.GetMethod("getToken").Invoke(result).ToString();
            DeviceInstallationService.Token = pushChannel;

        }

        
    }
}
