/*
 * Styles for an action; None is 0, so default(ActionStyle) is None.
 */
using System;

namespace Telbera.Cloud.General.Elements.Static
{
    /// <summary>
    /// Enum ActionStyle
    /// </summary>
    public enum ActionStyle{
        None,
        Regular, 
        After, 
        Message,
        Click, 
        LongClick
    }
}
