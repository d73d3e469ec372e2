using Xamarin.Forms;

namespace Telbera.Common.Controls;

public class CustomSeparator : BoxView
{
    /// <summary>
    /// A one unit tall light grey BoxView used as a thin horizontal divider line.
    /// </summary>
    public CustomSeparator()
    {
        // Set the height and color of the separator
        this.HeightRequest = 1;
        this.Color = Color.FromHex("#F0F0F0");
    }
}
