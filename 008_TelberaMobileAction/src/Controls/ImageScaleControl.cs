using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// Image that fits its picture to the start, centre or end of its space, as Alignment says.
    /// </summary>
    public class ImageScaleControl : Image
    {
        public static readonly BindableProperty AlignmentProperty = BindableProperty.Create(nameof(Alignment), typeof(TextAlignment), typeof(ImageScaleControl), TextAlignment.Start);

        public TextAlignment Alignment
        {
            get => (TextAlignment)GetValue(AlignmentProperty);
            set => SetValue(AlignmentProperty, value);
        }
    }
}
