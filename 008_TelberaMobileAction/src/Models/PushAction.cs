/*
 * Named actions delivered through ActionTriggered on the push action service.
 */
namespace Telbera.MobileAction.Models
{
    public enum PushAction
    {
        ActionA,
        ActionB
    }
}
