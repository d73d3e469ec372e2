/*
 * Sizes the header's controls per platform. On Android it shrinks three buttons to 24 by 24, and
 * on iOS it removes the approval button's padding and gives the approve layout a right margin
 * scaled from the screen's pixel width.
 */
using Telbera.Common;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Header : StackLayout
    {
        public Header()
        {
            InitializeComponent();

            if (Device.RuntimePlatform == "Android")
            {
                RefreshButton.HeightRequest = 24;
                RefreshButton.WidthRequest = 24;

                HelpButton.HeightRequest = 24;
                HelpButton.WidthRequest = 24;

                HamburgButton.HeightRequest = 24;
                HamburgButton.WidthRequest = 24;
            }

            var Width = Xamarin.Essentials.DeviceDisplay.MainDisplayInfo.Width;

            int count = 0;

            // Integer division by 500 then adding 20 sets the margin on wide screens: a width of
            // 1242 gives 2 + 20 = 22, while a width of 1000 or less gives 8.
            if (Width > 1000)
            {
                count = (int.Parse(Width.ToString()) / 500) + 20;
            }
            else
            {
                count = 8;
            }

            // The margin is computed on every platform but applied only here.
            if (Device.RuntimePlatform == "iOS")
            {
                ApprovalButton.Padding = 0.0;
                StackLayoutApprove.Margin = new Thickness(0, 0, count, 0);
            }
        }
    }
}
