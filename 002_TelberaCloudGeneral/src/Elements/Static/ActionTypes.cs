/*
 * Action kinds; the default value is Declare, since None is 2.
 */
namespace Telbera.Cloud.General.Elements.Static
{
    public enum ActionTypes
    {
        Declare,
        Simple,
        None,
    }
}
