/*
 * Declares a class that has no members.
 */
namespace Telbera.Cloud.General
{
    public class ServiceUtility
    {
    }
}
