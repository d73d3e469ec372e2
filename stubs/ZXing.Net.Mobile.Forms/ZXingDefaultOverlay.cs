// Stand-in for ZXing.Net.Mobile.Forms' ZXingDefaultOverlay, which is not served: the texts above and
// below the scan area and the flash button.
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    /// <summary>
    /// A grid of three rows over the scanner: the top text and the flash button, the scan area, the
    /// bottom text.
    /// </summary>
    public class ZXingDefaultOverlay : Grid
    {
        readonly Label top = new Label { HorizontalTextAlignment = TextAlignment.Center };
        readonly Label bottom = new Label { HorizontalTextAlignment = TextAlignment.Center };

        public ZXingDefaultOverlay()
        {
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Children.Add(top, 0, 0);
            Children.Add(FlashButton, 0, 0);
            Children.Add(bottom, 0, 2);
        }

        internal Button FlashButton { get; } = new Button { HorizontalOptions = LayoutOptions.End, IsVisible = false };

        public string TopText { get => top.Text; set => top.Text = value; }

        public string BottomText { get => bottom.Text; set => bottom.Text = value; }

        public bool ShowFlashButton { get => FlashButton.IsVisible; set => FlashButton.IsVisible = value; }
    }
}
