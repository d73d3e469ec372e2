/*
 * Receives Firebase Cloud Messaging tokens and messages for the app. OnNewToken stores the new
 * token on the device installation service and starts a registration refresh. OnMessageReceived
 * reads the "action" JSON payload into NotificationData and keeps its app name, first page name
 * and raw text in static properties. It posts a notification whose tap opens MainActivity with
 * those values as extras, and it saves them through ConfigurationManager. Dependent services are
 * resolved lazily from ServiceContainer on first use.
 */
using System;
using Telbera.MobileAction.DependencyService;
using Android.App;
using Android.Content;
using Android.Graphics;
using Firebase.Messaging;
using Plugin.CurrentActivity;
using AndroidApp = Android.App.Application;
using Android.Media;
using AndroidX.Core.App;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Telbera.Common.Code;
using Newtonsoft.Json;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Pages.FEWizard;
using Telbera.Common.Extensions;
using Telbera.MobileAction.DataModels;
using Android.OS;

namespace Telbera.MobileAction.Android.DependencyService;

/// <summary>
/// Exporting the service and filtering on MESSAGING_EVENT is what lets Firebase deliver messages
/// and new tokens to this class.
/// </summary>
[Service(Exported = true)]
[IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
public class PushNotificationFirebaseMessagingService : FirebaseMessagingService
{
    private IPushNotificationActionService _notificationActionService;
    private INotificationRegistrationService _notificationRegistrationService;
    private IDeviceInstallationService _deviceInstallationService;

    private const string ChannelId = "mobileActionId";
    private const string ChannelName = "MobileAction";
    private const string ChannelDescription = "Mobile Action channel for notifications.";
    private Context mContext;
    private NotificationCompat.Builder mBuilder;
    public const string TitleKey = "title";
    public const string MessageKey = "message";
    public const string OpenPage = "OpenPage";
    public const string AppName = "AppName";
    public const string Notifications = "NotificationMessage";
    public const ImageSource ImageKey = null;

    // These statics hold the data of the most recent notification and are overwritten by both
    // OnMessageReceived and ShowNotification.
    public static string PushNotificationPageName { get; set; } = string.Empty;
    public static string PushNotificationAppName { get; set; } = string.Empty;
    public static string PushNotificationMessage { get; set; } = string.Empty;
    public static string[] Tags { get; set; } = null;
    public static bool OpenPages = false;
    public static string Notification = "";
    public static bool OpenDocument = false;
    public static string NOTIFICATION_CHANNEL_ID = "mobileActionId";

    private bool channelInitialized = false;
    private NotificationManager _manager;
    private int _messageId = -1;
    // The application context stored here is the context used when creating the PendingIntent in
    // ShowNotification.
    public PushNotificationFirebaseMessagingService()
    {
        mContext = AndroidApp.Context;
    }
    public class PageParameter
    {
        public string OrderNumber { get; set; }
        public string BackEndLogic { get; set; }
    }

    // The first access resolves the service from ServiceContainer and caches it in the backing
    // field; later accesses reuse it.
    private IPushNotificationActionService NotificationActionService => _notificationActionService
        ??= ServiceContainer.Resolve<IPushNotificationActionService>();

    private INotificationRegistrationService NotificationRegistrationService => _notificationRegistrationService
        ??= ServiceContainer.Resolve<INotificationRegistrationService>();

    private IDeviceInstallationService DeviceInstallationService => _deviceInstallationService
        ??= ServiceContainer.Resolve<IDeviceInstallationService>();


    public override void OnNewToken(string token)
    {
        try
        {
            // The token is assigned before the refresh starts, so the refresh runs after the
            // installation service already holds the new value.
            DeviceInstallationService.Token = token;

            NotificationRegistrationService.RefreshRegistrationAsync()
                .ContinueWith(task =>
                {
                    // This continuation runs after OnNewToken has returned, so the surrounding
                    // try/catch covers only exceptions thrown while starting the refresh.
                    if (task.IsFaulted)
                    {
                        throw task.Exception!;
                    }
                });
        }
        catch
        {
        }
    }
    public override void OnMessageReceived(RemoteMessage message)
    {
        // Logs the raw message together with the cloud connection info before any parsing.
        CrashesService.TrackInfo(null, CloudClient.Instance.ConnectionInfo.ToDictionary(), nameof(OnMessageReceived), nameof(OnMessageReceived), message.ToString());
        base.OnMessageReceived(message);
        // The Data indexer needs an "action" key; the value must be JSON with an AppName and a
        // non-empty Notification list, because only the first entry's PageName is used.
        var action = message.Data["action"];
        var NotificationData = JsonConvert.DeserializeObject<NotificationData>(action);

        Intent intent = new Intent(AndroidApp.Context, typeof(MainActivity));
        intent.PutExtra(TitleKey, message.GetNotification().Title);
        intent.PutExtra(MessageKey, message);
        intent.PutExtra(OpenPage, NotificationData.Notification[0].PageName.ToString());
        intent.PutExtra(AppName, NotificationData.AppName.ToString());
        intent.PutExtra(Notifications, action);
        PushNotificationAppName = NotificationData.AppName.ToString();
        PushNotificationPageName = NotificationData.Notification[0].PageName.ToString();
        Notification = action;
        // The body goes in as message and the title as title, matching the parameter order of
        // ShowNotification; both are read from the message's notification part.
        ShowNotification(message.GetNotification().Body, message.GetNotification().Title, NotificationData.Notification[0].PageName.ToString(), NotificationData.AppName.ToString(), action);
        // Stores the app name, page name and raw payload through ConfigurationManager after the
        // notification has been posted.
        ConfigurationManager.UpdatePushNotifications(NotificationData.AppName.ToString(), NotificationData.Notification[0].PageName.ToString(), action);
    }

    private void CreateNotificationChannel()
    {
        _manager = (NotificationManager)AndroidApp.Context.GetSystemService(Context.NotificationService);
        if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
        {
            var name = new Java.Lang.String(ChannelName);
            var channel = new NotificationChannel(ChannelId, name, NotificationImportance.Default)
            {
                Description = ChannelDescription
            };

            _manager.CreateNotificationChannel(channel);
        }

        channelInitialized = true;
    }
    public int ShowNotification(string message, string title, string pageName, string appName, string NotificationMessage)
    {
        // Logs all five arguments joined by dashes before anything else happens.
        CrashesService.TrackInfo(null, CloudClient.Instance.ConnectionInfo.ToDictionary(), nameof(ShowNotification), nameof(ShowNotification),
            message + "-" + title + "-" + pageName + "-" + appName + " - " + NotificationMessage);
        if (!channelInitialized)
        {
            CreateNotificationChannel();
        }

        #region Notification arguments

        _messageId++;
        Intent intent = new Intent(AndroidApp.Context, typeof(MainActivity));
        // ClearTop clears any activities above an existing MainActivity, so the tap returns to it
        // rather than stacking a new copy.
        intent.AddFlags(ActivityFlags.ClearTop);
        intent.PutExtra(TitleKey, title);
        intent.PutExtra(MessageKey, message);
        intent.PutExtra(OpenPage, pageName);
        intent.PutExtra(AppName, appName);
        intent.PutExtra(Notifications, NotificationMessage);
        PushNotificationAppName = appName;
        PushNotificationPageName = pageName;
        Notification = NotificationMessage;
        // On Android 12 (API 31, BuildVersionCodes.S) and later, a PendingIntent must declare its
        // mutability, so Immutable is added there.
        var pendingIntentFlags = Build.VERSION.SdkInt >= BuildVersionCodes.S ?
            PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable :
            PendingIntentFlags.UpdateCurrent;
        // The request code is always 0 with UpdateCurrent, so each call replaces the extras of the
        // one shared PendingIntent. After notifications for pages A and then B, tapping either one
        // opens MainActivity with B's extras.
        var pendingIntent = PendingIntent.GetActivity(mContext, 0, intent, pendingIntentFlags);

        var notification = new NotificationCompat.Builder(AndroidApp.Context, ChannelId)
                .SetContentIntent(pendingIntent)
                .SetContentTitle(title)
                .SetContentText(message)
                .SetSmallIcon(Resource.Drawable.NotificationIcon)
                .SetOngoing(true)
                .SetDefaults(NotificationDefaults.Sound | NotificationDefaults.Vibrate)
                .Build();

        // This assignment replaces the whole flag set built above, including the ongoing flag, so
        // only AutoCancel remains and the notification is dismissed when tapped.
        notification.Flags = NotificationFlags.AutoCancel;
        #endregion

        _manager.Notify(_messageId, notification);

        // The returned id is the one passed to Notify and the one cancelNotification later
        // targets.
        return _messageId;
    }

    // Matches the source's concrete type to its Android image handler; unmatched types return
    // null.
    private static IImageSourceHandler GetHandler(ImageSource source)
    {
        return source switch
        {
            UriImageSource _ => new ImageLoaderSourceHandler(),
            FileImageSource _ => new FileImageSourceHandler(),
            StreamImageSource _ => new StreamImagesourceHandler(),
            _ => null
        };
    }


    public void cancelNotification()
    {
        // Cancels only the notification posted with the latest id; earlier ones stay visible.
        _manager.Cancel(_messageId);
    }
}
