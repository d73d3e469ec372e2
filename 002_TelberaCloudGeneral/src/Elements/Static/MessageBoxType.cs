/*
 * Message box kinds; Alert is 0 and therefore the default value.
 */
namespace Telbera.Cloud.General.Elements.Static
{
    public enum MessageBoxType { Alert, Flash, Notification, FlashWithNotification }
}
