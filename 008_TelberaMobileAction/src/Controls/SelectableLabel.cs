using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// Label whose text the user can select and copy; the platform renderer makes it selectable.
    /// </summary>
    public class SelectableLabel : Label
    {
    }
}
