/*
 * The outcomes an authentication attempt can report back to its caller.
 */
namespace Telbera.MobileAction.Code
{
    public enum AuthenticationResultCode
    {
        Successful,
        Canceled,
        Denied,
        Unknown,
        None
    }
}
