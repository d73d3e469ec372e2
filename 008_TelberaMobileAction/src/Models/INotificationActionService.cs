/*
 * Lets callers hand an action string to an implementer to trigger.
 */
namespace Telbera.MobileAction.Models
{
    public interface INotificationActionService
    {
        void TriggerAction(string action);
    }
}
