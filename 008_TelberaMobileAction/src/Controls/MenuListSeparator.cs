namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// The name the app's menus use for <see cref="Telbera.Common.Controls.MenuListSeparator"/>.
    /// </summary>
    public class MenuListSeparator : Telbera.Common.Controls.MenuListSeparator
    {
    }
}
