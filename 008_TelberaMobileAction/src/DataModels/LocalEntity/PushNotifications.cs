using System;

namespace Telbera.MobileAction.DataModels.LocalEntity
{
    /// <summary>
    /// The last received push notification and the app and page it opens.
    /// </summary>
    public class PushNotifications
    {
        public Guid NotificationMessageId { get; set; }
        public string AppName { get; set; }
        public string NotificationMessage { get; set; }
        public string PageName { get; set; }
    }
}
