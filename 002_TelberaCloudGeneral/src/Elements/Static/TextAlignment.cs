using System;

namespace Telbera.Cloud.General.Elements.Static
{
    /// <summary>
    /// Enum TextAlignment
    /// </summary>
    public enum TextAlignment { LeftTop, LeftBottom, LeftMiddle,RightTop, RightBottom, RightMiddle, CenterTop, CenterBottom, CenterMiddle }
}
