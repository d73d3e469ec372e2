/*
 * Posts local iOS notifications and relays incoming ones to subscribers. Initialize must run
 * first: it asks for alert, sound and badge permission, and the answer arrives later in a callback
 * that sets the flag ShowNotification checks. Each shown notification gets the next integer id,
 * which also serves as its request identifier, and fires a quarter second after it is scheduled.
 */
using System;
using Telbera.MobileAction.DependencyService;
using Foundation;
using UserNotifications;

namespace Telbera.MobileAction.Platforms.iOS.DependencyService
{
    public class NotifyService : INotificationService
    {
        public event EventHandler NotificationReceived;

        private bool hasNotificationsPermission;

        public void Initialize()
        {
            UNUserNotificationCenter.Current.RequestAuthorization(
                UNAuthorizationOptions.Alert
                | UNAuthorizationOptions.Sound
                | UNAuthorizationOptions.Badge, (approved, err) =>
                {
                    hasNotificationsPermission = approved;
                });
        }

        int messageId = -1;

        public static string PushNotificationPageName = "";
        public static string PushNotificationAppName = "";
        public static bool PushNotificationOpenPages = false; 
        public static string Notification = "";

        public int ShowNotification(string title, string message, Microsoft.Maui.Controls.ImageSource icon)
        {
            // Until the permission callback has reported approval, nothing is scheduled and -1 is
            // returned, which is also the counter's starting value.
            if (!hasNotificationsPermission)
                return -1;

            // The counter starts at -1, so the first notification gets id 0 and the next gets 1.
            messageId++;

            var content = new UNMutableNotificationContent()
            {
                Title = title,
                Subtitle = string.Empty,
                Body = message,
                Badge = 1,
                Sound = UNNotificationSound.Default
            };

            // A non-repeating 0.25-second trigger delivers the notification almost at once.
            var trigger = UNTimeIntervalNotificationTrigger.CreateTrigger(0.25, false);

            var request = UNNotificationRequest.FromIdentifier(messageId.ToString(), content, trigger);

            UNUserNotificationCenter.Current.AddNotificationRequest(request, (err) =>
            {
                // This callback runs outside the caller, so a failure is logged here instead of
                // reaching ShowNotification.
                if (err is not null)
                    Console.WriteLine($"Failed to schedule notification: {err}");
            });

            return messageId;
        }

        public void ReceiveNotification(string title, string message,
            Microsoft.Maui.Controls.ImageSource icon)
        {
            var args = new NotificationEventArgs()
            {
                Title = title,
                Message = message,
                Icon = icon
            };
            // Raises NotificationReceived with the values wrapped in NotificationEventArgs; with
            // no subscribers, nothing happens.
            NotificationReceived?.Invoke(this, args);
        }
    }
}
