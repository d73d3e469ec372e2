namespace Telbera.MobileAction.Common_Features;

/// <summary>
/// Busy indicator centred in its parent with a light grey colour.
/// </summary>
public class ThemeActivityIndicator : ActivityIndicator
{
    public ThemeActivityIndicator()
    {
        Color = Colors.LightGray;
        HorizontalOptions = LayoutOptions.Center;
        VerticalOptions = LayoutOptions.Center;
    }
}
