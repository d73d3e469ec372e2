/*
 * A modal search page built around an autocomplete control. When the control's command fires, the
 * page records the chosen item, closes the modal and then runs the caller's Command, which can
 * read SelectedObject. The back button and the area around it close the modal without choosing
 * anything.
 */
using Telbera.Common;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Windows.Input;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPage : ContentPage
    {
        string _noRecordsMessageFilter;
        
        public SearchPage()
        {
            InitializeComponent();
            SearchView.Command = new Command(async () =>
            {
                // A value already in SelectedObject is kept, so the control's item is used only
                // when nothing was chosen before.
                SelectedObject = SelectedObject ?? SearchView.SelectedItem;
                await NavigationManager.Instance.CloseModalPage();
                // This runs after the modal closes, so the handler sees the final SelectedObject,
                // which may still be null.
                Command?.Execute(null);
            }); 

            GoBackButton.Source = ImageFunctions.GetImageSource("Cancel");

            // One recognizer is shared by the button and its outer image, so tapping either closes
            // the page.
            var tap = new TapGestureRecognizer { NumberOfTapsRequired = 1 };

            GoBackButton.Pressed += (s, e) =>
            {
                NavigationManager.Instance.CloseModalPage();
            };

            tap.Tapped += (s,e) =>
            {
                NavigationManager.Instance.CloseModalPage();
            };

            GoBackButton.GestureRecognizers.Add(tap);
            ImageOuter.GestureRecognizers.Add(tap);
        }

        public ICommand Command { get; set; }
        public AutoCompleteItem SelectedObject { get; set; }

        public string Title
        {
            get { return TitleLabel.Text; }
            set { TitleLabel.Text = value; }
        }

        public AutoCompleteView SearchViewControl { get { return SearchView; } }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            SearchView.SetHeightRequest(-1);
            SearchView.SetFocus();

            if (Device.RuntimePlatform == Device.iOS)
            {
                var padding = Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SafeAreaInsets(On<Xamarin.Forms.PlatformConfiguration.iOS>());
                // The header grows to the top safe-area inset when that is larger. For example, an
                // inset of 44 with a header of 30 gives 44, and an inset of 0 keeps the current
                // height.
                Header.HeightRequest = padding.Top > 0 && padding.Top > Header.Height ? padding.Top : Header.Height;
                ImageOuter.WidthRequest = GoBackButton.WidthRequest + 10;
            }
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();

            if (Navigation.ModalStack.Count > 0)
            {
                await Navigation.PopModalAsync();
            }
        }

        void OnImageButtonClicked(object sender, EventArgs e)
        {
            NavigationManager.Instance.CloseModalPage();
        }

        public bool ShowRecordMessageFilter { get; set; }

        public string NoRecordsMessageFilter
        {
            get
            {
                // When the flag is off, this is empty. When it is on, the custom text is used, or
                // the resource message if no custom text is set.
                return ShowRecordMessageFilter ? string.IsNullOrEmpty(_noRecordsMessageFilter) ? Properties.Resources.NoRecordsAvailable : _noRecordsMessageFilter : string.Empty;
            }

            set { _noRecordsMessageFilter = value; }
        }
    }
}
