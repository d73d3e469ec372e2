using Xamarin.Forms;

namespace Telbera.Common.Controls;

/// <summary>
/// One unit tall line between menu entries, coloured by the theme's MenuSeparatorColor.
/// </summary>
public class MenuListSeparator : BoxView
{
    public MenuListSeparator()
    {
        HeightRequest = 1;
        SetDynamicResource(ColorProperty, "MenuSeparatorColor");
    }
}
