namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// The name the app's pages use for <see cref="Telbera.Common.Controls.ThemeLabel"/>.
    /// </summary>
    public class ThemeLabel : Telbera.Common.Controls.ThemeLabel
    {
    }
}
