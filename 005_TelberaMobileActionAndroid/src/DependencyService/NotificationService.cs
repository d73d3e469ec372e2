/*
 * Shows local Android notifications and raises NotificationReceived when the app hands it a
 * notification to handle. ShowNotification creates the NotificationManager and channel on first
 * use if Initialize was not called, then advances a per-instance id. It starts loading the large
 * icon into a static bitmap and builds a tap intent to MainActivity carrying the title and
 * message. It posts the notification under that id and returns the id. ReceiveNotification only
 * forwards its arguments to subscribers and substitutes the app icon for a null icon.
 */
using System;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DependencyService;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Provider.Settings;
using AndroidX.Core.App;
using AndroidApp = Android.App.Application;

namespace Telbera.MobileAction.Android.DependencyService
{
    public class NotificationService : INotificationService
    {
        private const string ChannelId = "mobileActionId";
        private const string ChannelName = "MobileAction";
        private const string ChannelDescription = "Mobile Action channel for notifications.";
        private const int PendingIntentId = 0;
        /// <summary>
        /// Starts at -1 because it is incremented before use, so the first notification gets id 0,
        /// the next 1, and so on; the same number is the return value of ShowNotification.
        /// </summary>
        private int _messageId = -1;
        /// <summary>
        /// Set only by CreateNotificationChannel, which also assigns _manager, so a true value
        /// means _manager is ready for Notify.
        /// </summary>
        private bool channelInitialized = false;
        private NotificationManager _manager;
        public const string TitleKey = "title";
        public const string MessageKey = "message";
        public const ImageSource ImageKey = null;
        public event EventHandler NotificationReceived;
        /// <summary>
        /// Static, so it is shared by every instance; SetBitmap writes it only after the image load
        /// completes.
        /// </summary>
        private static Bitmap ImageIcon { get; set; }

        public void Initialize()
        {
            CreateNotificationChannel();
        }

        public int ShowNotification(string title, string message, ImageSource icon)
        {
            if (!channelInitialized)
            {
                CreateNotificationChannel();
            }

            #region Notification arguments

            _messageId++;
            // SetBitmap is not awaited; the bitmap it loads is stored in ImageIcon when the load
            // finishes.
            SetBitmap(icon);


            var intent = new Intent(AndroidApp.Context, typeof(MainActivity));
            intent.PutExtra(TitleKey, title);
            intent.PutExtra(MessageKey, message);
            // Each call uses its own request code with OneShot, so each pending intent keeps its own
            // extras and can be used only once.
            var pendingIntent = PendingIntent.GetActivity(AndroidApp.Context, PendingIntentId + _messageId, intent, PendingIntentFlags.OneShot | PendingIntentFlags.Immutable);


            var notification = new NotificationCompat.Builder(AndroidApp.Context, ChannelId)
                                .SetContentIntent(pendingIntent)
                                .SetContentTitle(title)
                                .SetContentText(message)
                                .SetLargeIcon(ImageIcon)
                                .SetSmallIcon(Resource.Drawable.NotificationIcon)
                                .SetDefaults(NotificationDefaults.Sound | NotificationDefaults.Vibrate)
                                .Build();

            #endregion

            // Each call uses a new id, so notifications stack instead of replacing one another.
            _manager.Notify(_messageId, notification);
            return _messageId;
        }

        public void ReceiveNotification(string title, string message, ImageSource icon)
        {
            var args = new NotificationEventArgs
            {
                Title = title,
                Message = message,
                Icon = icon ?? CommonOperations.GetAppIcon()
            };

            // The sender passed to subscribers is null, not this service.
            NotificationReceived?.Invoke(null, args);
        }

        private void CreateNotificationChannel()
        {
            // The manager is fetched on every API level, while channels exist only from Android
            // 8.0 (API 26, BuildVersionCodes.O) on.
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

        private async static void SetBitmap(ImageSource source)
        {
            // A null source falls back to the app icon before a handler is chosen.
            source ??= CommonOperations.GetAppIcon();

            ImageIcon = await GetHandler(source).LoadImageAsync(source, Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity);
        }

        /// <summary>
        /// Picks the Xamarin.Forms Android handler that matches the source's concrete type; any
        /// other ImageSource type yields null.
        /// </summary>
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
    }
}
