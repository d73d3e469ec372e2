/*
 * Requires a settable ActionReturn property of type ReturnValue.
 */
namespace Telbera.Cloud.General.Models.Items
{
    public interface IItemBase
    {
        ReturnValue ActionReturn
        {
            get;
            set;
        }
    }
}
