/*
 * Lists five action styles; None is member zero and therefore the default value.
 */
namespace Telbera.Cloud.General.Collection.Forms
{
    public enum ActionStyle
    {
        None,
        Regular,
        BackEndLogic,
        Click,
        LongClick
    }
}
