/*
 * Models push-notification payloads and dispatches notification actions. NotificationEventArgs
 * carries a title, message and icon, and NotificationDetails with its nested classes gives the
 * shape of a message with page and document instructions. PushNotificationActionService keeps
 * notification state in static properties that every instance shares. TriggerAction maps an action
 * string to a PushAction, calls each ActionTriggered handler in turn, and rethrows any failures
 * together after all handlers have run.
 */
using Telbera.MobileAction.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Telbera.MobileAction.DependencyService
{
    public class NotificationEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public ImageSource Icon { get; set; }
    }

    public class NotificationDetails
    {
        public class MessageWrapper
        {
            public List<NotificationDetails> NotificationMessage { get; set; }
        }

        public class Notifications
        {
            public string PageName { get; set; }
            public bool OpenPage { get; set; }
            public Object[] PageParameters { get; set; }
            public bool OpenDocument { get; set; }
            public List<DocumentParameter> DocumentParameters { get; set; }
        }
        public string TextMessage { get; set; }
        public string AppName { get; set; }
        public List<Notifications> Notification { get; set; }
        public string[] Tags { get; set; }
       public class PageParameter
        {
            /// <summary>
            /// This attribute is System.Text.Json's, not that of the Newtonsoft.Json imported
            /// above, so only a System.Text.Json serializer acts on it.
            /// </summary>
            [System.Text.Json.Serialization.JsonExtensionData]
            public Object PageParameters { get; set; } = new Object();
        }

        public class DocumentParameter
        {
            public string DocumentNumber { get; set; }
            public string BackEndLogic { get; set; }
        }
    }

    public class PushNotificationActionService : IPushNotificationActionService, INotificationActionService
    {
        public static string PushNotificationPageName { get; set; } = string.Empty;
        public static string PushNotificationAppName { get; set; } = string.Empty;
        public static string PushNotificationMessage { get; set; } = string.Empty;
        public static string[] TagNames { get; set; } = null;
        public static bool CurrentuserStatus { get; set; } = true;
        public static string NotificationUser { get; set; } = string.Empty;
        public static string CurrentUser { get; set; } = string.Empty;
        public static bool PushNotificationStatus { get; set; } = false;
        public static Object Notification { get; set; } = Array.Empty<String>();

        /// <summary>
        /// The empty lambda keeps the event non-null, so the invocation list in TriggerAction
        /// always holds at least this no-op.
        /// </summary>
        public event EventHandler<PushAction> ActionTriggered = (s, pushAction) => { };

        public enum UserStatus
        {
            Valid = 1,
            Invalid = 0
        }

        public void TriggerAction(string action)
        {
            PushAction pushAction;
            // Lookup is exact and case-sensitive against the two keys below. Any other string
            // returns without raising anything, and a null action makes TryGetValue throw
            // ArgumentNullException.
            if (!_actionMappings.TryGetValue(action, out pushAction))
                return;

            var exceptions = new List<Exception> { };

            // Handlers run one by one through DynamicInvoke, so a throwing handler does not stop
            // later ones. DynamicInvoke wraps each handler's exception in a
            // TargetInvocationException, and that wrapper is what gets collected.
            foreach (var receiver in ActionTriggered?.GetInvocationList())
            {
                try
                {
                    receiver.DynamicInvoke(this, pushAction);
                }
                catch (Exception e)
                {
                    exceptions.Add(e);
                }
            }

            if (exceptions.Any())
            {
                throw new AggregateException(exceptions);
            }
        }

        private readonly Dictionary<string, PushAction> _actionMappings = new Dictionary<string, PushAction>
        {
            { "action_a", PushAction.ActionA },
            { "action_b", PushAction.ActionB }
        };

    }
}
