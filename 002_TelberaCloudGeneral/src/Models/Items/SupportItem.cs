/*
 * Declares a class that has no members.
 */
namespace Telbera.Cloud.General.Models.Items
{
    public class SupportItem
    {
    }
}
