/*
 * Describes the JSON of a push notification for deserialization. A message carries a text and an
 * app name plus a list of Notifications. Each entry can name a page to open with order parameters,
 * or documents to open with document parameters. MessageWrapper holds a list of such messages.
 */
using System.Collections.Generic;

namespace Telbera.MobileAction.Android.DependencyService
{
    public class NotificationData
    {
        public string TextMessage { get; set; }
        public string AppName {get;set;}

        /// <summary>
        /// SplashActivity reads only the first entry of this list, and throws if the list is empty
        /// or missing.
        /// </summary>
        public List<Notifications> Notification { get; set; }

        public class MessageWrapper
        {
            public List<NotificationData> NotificationMessage { get; set; }
        }
        public class Notifications
        {
            public string PageName { get; set; }
            public bool OpenPage { get; set; }
            public List<PageParameter> PageParameters { get; set; }

            public bool OpenDocument { get; set; }

            public List<DocumentParameter> DocumentParameters { get; set; }
        }

        public class PageParameter
        {
            public string OrderNumber { get; set; }

            public string BackEndLogic { get; set; }
        }

        public class DocumentParameter
        {
            public string DocumentNumber {get;set;}
            public string BackEndLogic { get; set; }
        }
    }
}
