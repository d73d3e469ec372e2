using Xamarin.Forms;

namespace Telbera.Common.Controls
{
    public class ThemeLabel : LongClickLabel
    {
        public ThemeLabel()
        {
            // Read once at construction and not as a dynamic resource, so a later theme change
            // does not recolour existing labels; the key must exist or the lookup throws.
            TextColor = (Color)Application.Current.Resources["LabelTextColor"];
        }
    }

}
