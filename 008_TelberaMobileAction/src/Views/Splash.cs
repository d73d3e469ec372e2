/*
 * Startup page that shows a centred splash image and then hands over to the login page. The
 * constructor stores the push-notification page name and tags, applies the saved theme definition
 * to the app's resources, and builds the layout. OnAppearing fades the image in over three seconds
 * and then replaces the app's main page with a navigation page around LoginPage, passing on the
 * page name and tags. The app's resume event is subscribed while the page is showing and released
 * in OnDisappearing.
 */
using Telbera.Common.Code;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Extensions;
using System;
using System.Xml.Linq;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;

using AddoApplication = Telbera.MobileAction.Code.Application;

namespace Telbera.MobileAction.Views
{
    public class Splash : ContentPage
	{
        /// <summary>
        /// Kept as a field so OnAppearing can fade the same image in.
        /// </summary>
        Image splashImage;
        public string PushNotificationPage;
        public string[] TagName;

        public ImageSource SplashImage
        {
            // Looked up on each read; LoadLoginImage raises a change for this property so bindings
            // can fetch it again.
            get => ImageFunctions.GetImageSource("SplashScreen");
        }

        /// <summary>
        /// An expired session on iOS starts the fade and login handoff from the constructor.
        /// </summary>
        public Splash(string PushNotificationPageName, string[] TagNames, bool isSessionExpired = false)
		{
            PushNotificationPage = string.Empty;
            PushNotificationPage = PushNotificationPageName;
            TagName = TagNames;

            // Load configuration settings
            LoadSettings();

            NavigationPage.SetHasNavigationBar(this, false);

            AbsoluteLayout rootLayout = new AbsoluteLayout
            {
                BackgroundColor = AddoApplication.Instance.CurrentReources.SplashScreenBackground
            };

            splashImage = new Image
            {
                Source = SplashImage
            };

            AbsoluteLayout.SetLayoutFlags(splashImage, AbsoluteLayoutFlags.PositionProportional);
            // Proportional position 0.5, 0.5 centres the image at its natural size; Android then
            // fixes it at 270 by 270.
            AbsoluteLayout.SetLayoutBounds(splashImage,
                                           new Rectangle(0.5, 0.5, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));
            rootLayout.Children.Add(splashImage);

            if (Device.RuntimePlatform == Device.Android)
            {
                splashImage.HeightRequest = 270;
                splashImage.WidthRequest = 270;
            }

            Content = rootLayout;
            
            // A push notification's start, like any other, hands off when the platform shows the
            // page and OnAppearing runs.
            if (PushNotificationPage != "")
            {
                // A null page name also differs from the empty string and returns here.
                return;
            }

            // OnAppearing is async void, so this call returns to the constructor once the fade
            // starts awaiting.
            if (isSessionExpired && Device.RuntimePlatform == Device.iOS)
            { 
                OnAppearing();
            }
        }

        /// <summary>
        /// Without a running Xamarin application nothing is applied. A null definition leaves the
        /// selected theme and resources untouched, an empty one selects DefaultTheme, and otherwise
        /// the root element's local name becomes the theme, so a root &lt;Blue&gt; selects Blue.
        /// </summary>
        private void LoadSettings()
        {
            string theme = string.Empty;
            var settings = SettingsService.Instance.LoadSettings(new string[]
            {
                "CloudUrl", "SystemId", "Username", "Password", "RememberMe", "IsDemo", "Configuration", "ThemeName", "ThemeXmlDefinition"
            });

            // check inital state of global dictionaries
            if (Application.Current is not null)
            {
                _ = settings["ThemeName"];
                AddoApplication.Instance.CustomXMLDefinition = settings["ThemeXmlDefinition"];
                
                if (AddoApplication.Instance.CustomXMLDefinition != null)
                {
                    if (AddoApplication.Instance.CustomXMLDefinition != string.Empty)
                    {
                        theme = XDocument.Parse(AddoApplication.Instance.CustomXMLDefinition).Root.Name.LocalName.ToString();
                    }
                    else
                    {
                        theme = "DefaultTheme";
                    }

                    if (theme == "DefaultTheme")
                    {
                        // set theme to default before user switched the theme.
                        AddoApplication.Instance.Configuration.SelectedTheme = "DefaultTheme";
                    }
                    else
                    {
                        AddoApplication.Instance.Configuration.SelectedTheme = theme;
                    }
                }

                if (AddoApplication.Instance.CustomXMLDefinition is not null)
                {
                    // Runs for empty definitions too, and replaces the whole application resource
                    // dictionary rather than merging into it.
                    ResourceDictionary newResourceDictionary = AdjustThemes.AdjustTheme(AddoApplication.Instance.CustomXMLDefinition, AddoApplication.Instance.Configuration.SelectedTheme);
                    Application.Current.Resources = newResourceDictionary;
                }
            }
        }

        public void LoadLoginImage()
        {
            OnPropertyChanged("SplashImage");
        }

        /// <summary>
        /// The login page is set only after the three-second fade completes.
        /// </summary>
        protected async override void OnAppearing()
        {
            ((Application.Current as App)).OnResumeHandler += Handle_OnResumeHandler;
            base.OnAppearing();
            splashImage.Opacity = 0;
            await splashImage.FadeTo(1, 3000);
            Application.Current.MainPage = new NavigationPage(new LoginPage(PushNotificationPage, TagName, false));
        }

        void Handle_OnResumeHandler(object sender, EventArgs e)
        {
            Console.WriteLine("OnPauseResumeWithPage");
        }

        /// <summary>
        /// Removing the handler matches the subscription in OnAppearing, so the App event stops
        /// holding a reference to this page.
        /// </summary>
        protected override void OnDisappearing ()
        {
            ((Application.Current as App)).OnResumeHandler -= Handle_OnResumeHandler;
            base.OnDisappearing ();
        }
    }
}
