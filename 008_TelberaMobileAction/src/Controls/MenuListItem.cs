using System.Windows.Input;
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// One entry of the app's menus: an icon and a caption in a row; a tap runs Command.
    /// </summary>
    public class MenuListItem : ContentView
    {
        private readonly Image image = new Image { Aspect = Aspect.AspectFit, WidthRequest = 30, HeightRequest = 30 };
        private readonly Frame imageCircle = new Frame { Padding = 5, HasShadow = false, IsClippedToBounds = true, BackgroundColor = Color.Transparent, VerticalOptions = LayoutOptions.Center, IsVisible = false };
        private readonly Label label = new Label { VerticalOptions = LayoutOptions.Center, LineBreakMode = LineBreakMode.WordWrap };
        private readonly TapGestureRecognizer tap = new TapGestureRecognizer();

        public MenuListItem()
        {
            imageCircle.Content = image;
            label.SetDynamicResource(Label.TextColorProperty, "LabelTextColor");
            SetDynamicResource(BackgroundColorProperty, "MenuItemBackgroundColor");
            Padding = new Thickness(10, 5);
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { imageCircle, label } };
            GestureRecognizers.Add(tap);
        }

        public string Text { get => label.Text; set => label.Text = value; }

        public ICommand Command { get => tap.Command; set => tap.Command = value; }

        /// <summary>
        /// The icon; without one the icon place is hidden.
        /// </summary>
        public ImageSource Source
        {
            get => image.Source;
            set
            {
                image.Source = value;
                imageCircle.IsVisible = value != null;
            }
        }

        public double FontSize { get => label.FontSize; set => label.FontSize = value; }

        /// <summary>
        /// Style id of the caption, for UI tests.
        /// </summary>
        public string StyleIdText { get => label.StyleId; set => label.StyleId = value; }

        public string MainPageTitle { get; set; }

        public long AppId { get; set; }

        public string MainPageTitleAlignment { get; set; }

        /// <summary>
        /// Clips the icon to a circle.
        /// </summary>
        public bool DisplayImageCircle
        {
            get => imageCircle.CornerRadius > 0;
            set => imageCircle.CornerRadius = value ? 20 : 0;
        }

        /// <summary>
        /// Fills the circle behind the icon with the theme's MainColor; otherwise it stays clear.
        /// </summary>
        public bool DisplayContentViewImageCircle
        {
            get => imageCircle.BackgroundColor != Color.Transparent;
            set
            {
                if (value)
                    imageCircle.SetDynamicResource(BackgroundColorProperty, "MainColor");
                else
                    imageCircle.BackgroundColor = Color.Transparent;
            }
        }
    }
}
