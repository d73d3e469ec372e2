/*
 * Browser outcome kinds with explicit integers, from Success as 0 to UnknownError as 4.
 */
namespace Telbera.MobileAction.Models;

public enum BrowserResultType
{
    Success = 0,
    HttpError = 1,
    UserCancel = 2,
    Timeout = 3,
    UnknownError = 4
}
