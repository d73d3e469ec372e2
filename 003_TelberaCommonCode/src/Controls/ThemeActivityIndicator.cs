/*
 * Activity indicator preset to light gray and centered on both axes; later property assignments
 * override these values.
 */
using Xamarin.Forms;

namespace Telbera.Common.Controls;

public class ThemeActivityIndicator : ActivityIndicator
{
    public ThemeActivityIndicator()
    {
        Color = Color.LightGray;
        HorizontalOptions = LayoutOptions.Center;
        VerticalOptions = LayoutOptions.Center;
    }
}
