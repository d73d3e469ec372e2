/*
 * Builds the sign-in screen and wires its controls to a LoginViewModel that becomes the
 * BindingContext. The constructor resolves the push registration service, adds a cloud picker, and
 * hooks view-model changes, keyboard movement, focus order and button colours. A Log in tap
 * registers the device under a "deviceId#username" tag, then fills static fields on
 * PushNotificationActionService that say which user a pending notification is for. If a system id
 * is already present, the constructor blocks until the authentication type is set. It may then run
 * the login command at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration.macOSSpecific;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Xamarin.Forms.PlatformConfiguration.TizenSpecific;

namespace Telbera.MobileAction.Views {
	using global::Xamarin.Forms;
	using global::Xamarin.Forms.Xaml;
	
    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class LoginPage : global::Xamarin.Forms.ContentPage {
        /// <summary>
        /// Set once in the constructor after InitializeComponent. Used only by the Log in handler
        /// to register this device and user for notifications.
        /// </summary>
        private readonly global::Telbera.MobileAction.DependencyService.INotificationRegistrationService _notificationRegistrationService;
        
        public global::Xamarin.Forms.ImageSource LogoImage => global::Telbera.MobileAction.Extensions.ImageFunctions.GetImageSource("Logo");
        /// <summary>
        /// Last non-zero keyboard height the keyboard handler has seen; a zero height keeps the
        /// earlier value.
        /// </summary>
        public double keyBoardHeight { get; set; }

        /// <summary>
        /// What a tap on Log in does besides signing in: it registers the device for push
        /// notifications and arms a notification's page for the user; an automatic sign-in does it too.
        /// </summary>
        public EventHandler LoginClicked { get; }

        /// <summary>
        /// NotificationPage is kept in PushNotificationPage and passed to the view model. Each
        /// tagsNames entry is read as "device#user" by the Log in handler. callingFromLogOut is
        /// passed through to the view model unchanged.
        /// </summary>
        public LoginPage(string NotificationPage, string[] tagsNames, bool callingFromLogOut = false)
        {
            try
            {
                PushNotificationPage = NotificationPage;
                // The four theme colours are read before any handler is attached, because the
                // handlers close over these locals. The PropertyChanged and Focused handlers below
                // reassign them, so the keyboard handler then uses the refreshed values.
                Color disableButtonTextColor = (Color)App.Current.Resources["DisabledButtonTextColor"];
                Color disableButtonBgColour = (Color)App.Current.Resources["DisabledButtonBackgroundColor"];
                Color ButtonTextColor = (Color)App.Current.Resources["ButtonTextColor"];
                Color ButtonBgColor = (Color)App.Current.Resources["ButtonBackgroundColor"];

                InitializeComponent();
                // Resolved after InitializeComponent so the named controls exist before any
                // handler can use the service.
                _notificationRegistrationService = Telbera.MobileAction.DependencyService.ServiceContainer.Resolve<Telbera.MobileAction.DependencyService.INotificationRegistrationService>();

                NavigationPage.SetHasNavigationBar(this, false);
                // Needs CloudUrlLayout from the XAML, so it must run after InitializeComponent.
                InitCloudUrl();
                LoadLogoImage();
                var loginViewModel = new ViewModels.LoginViewModel(this, PushNotificationPage, callingFromLogOut);
                // IsLoading stays true through the auto sign-in checks at the end of the
                // constructor and is cleared only at its last step.
                loginViewModel.IsLoading = true;
                // Keeps the controls in step with the view model. RememberMe copies the flag to
                // the switch. A non-empty CloudName clears the three credential fields and moves
                // focus to SystemIdEntry. Clearing the cloud name resets nothing, because of the
                // when guard.
                loginViewModel.PropertyChanged += (sender, args) =>
                {
                    switch (args.PropertyName)
                    {
                        case "RememberMe":
                            // Together with the Toggled handler below this forms a two-way sync.
                            // Setting a Switch to the value it already has raises no Toggled
                            // event, so the pair does not loop.
                            RememberMe.IsToggled = loginViewModel.RememberMe;
                            break;
                        case "CloudName" when !string.IsNullOrEmpty(loginViewModel.CloudName):
                            PasswordEntry.Unfocus();
                            UsernameEntry.Unfocus();
                            SystemIdEntry.Focus();
                            loginViewModel.SystemId = string.Empty;
                            loginViewModel.Username = string.Empty;
                            loginViewModel.Password = string.Empty;
                            // In debug builds each matching cloud name fills in the system id,
                            // user and password, and moves focus to the Log in button. The checks
                            // are separate ifs with substring tests, so several can match and the
                            // last match wins.
                            if (Common.Extensions.Functions.IsDebug)
                            {
                                if (loginViewModel.CloudName.Contains(@"QA-Win10-Cloud"))
                                {
                                    loginViewModel.SystemId = @"qa-erp.example";
                                    loginViewModel.Username = @"testuser1";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }

                                if (loginViewModel.CloudName.Contains(@"QA-Win7-Cloud"))
                                {
                                    loginViewModel.SystemId = @"qa-erp.example";
                                    loginViewModel.Username = @"testuser2";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }
								
                                if (loginViewModel.CloudName.Contains(@"avinorappdev"))
                                {
                                    loginViewModel.SystemId = @"devsystem1";
                                    loginViewModel.Username = @"testuser3";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }
								
								if (loginViewModel.CloudName.Contains(@"talsariodev"))
                                {
                                    loginViewModel.SystemId = @"testsystem1";
                                    loginViewModel.Username = @"testuser3";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }
								
								if (loginViewModel.CloudName.Contains(@"alrevelCST"))
                                {
                                    loginViewModel.SystemId = @"system-b.example";
                                    loginViewModel.Username = @"tester@mail.example";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }

                                if (loginViewModel.CloudName.Contains(@"test.selderoenergi.no"))
                                {
                                    loginViewModel.SystemId = @"erp-test.example";
                                    loginViewModel.Username = @"TESTUSER4";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }

                                if (loginViewModel.CloudName.Contains(@"prod.selderoenergi.no"))
                                {
                                    loginViewModel.SystemId = @"erpprod";
                                    loginViewModel.Username = @"TESTUSER4";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }

                                if (loginViewModel.CloudName.Contains(@"selderodev"))
                                {
                                    loginViewModel.SystemId = @"testsystem2";
                                    loginViewModel.Username = @"testuser1";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }

                                if (loginViewModel.CloudName.Contains(@"TestCloudAzure"))
                                {
                                    loginViewModel.SystemId = @"testsystem1";
                                    loginViewModel.Username = @"testuser3";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }

                                if (loginViewModel.CloudName.Contains(@"SkyDash"))
                                {
                                    loginViewModel.SystemId = @"qa-erp.example";
                                    loginViewModel.Username = @"testuser1";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }

                                // Any name containing the second SkyDash text also contains the
                                // shorter one, so both blocks run; the values are the same.
                                if (loginViewModel.CloudName.Contains(@"SkyDash2"))
                                {
                                    loginViewModel.SystemId = @"qa-erp.example";
                                    loginViewModel.Username = @"testuser1";
                                    loginViewModel.Password = @"<password>";
                                    SystemIdEntry.Unfocus();
                                    LoginButton.Focus();
                                }
                            }
                            break;
                    }
                };
                // From here on, the LoginViewModel property casts this BindingContext.
                BindingContext = loginViewModel;
                
                RememberMe.Toggled += (s, e) =>
                {
                    loginViewModel.RememberMe = e.Value;
                };

                // The same delegate is subscribed to Clicked and kept in LoginClicked. It runs
                // alongside the button's Command and does not replace it.
                LoginButton.Clicked += LoginClicked = (s, e) =>
                {
                    // Shows ContentView as soon as Log in is tapped, before registration finishes.
                    ContentView.IsVisible = true; 
						
                    // On Android only, a stored push notification, if any, is copied into the
                    // shared static fields before registration starts.
                    if (Device.RuntimePlatform.ToString() == "Android")
                    {
						Telbera.MobileAction.DataModels.LocalEntity.PushNotifications pushNotification = DataModels.ConfigurationManager.GetPushNotifications();
                        if (pushNotification != null)
                        {
							MobileAction.DependencyService.PushNotificationActionService.PushNotificationAppName = pushNotification.AppName;
							MobileAction.DependencyService.PushNotificationActionService.PushNotificationPageName = pushNotification.PageName;
							MobileAction.DependencyService.PushNotificationActionService.Notification = pushNotification.NotificationMessage;
                        }
                    }
                                
                    // Set before the asynchronous registration, so CurrentUser already holds the
                    // typed user name when the continuation runs.
                    MobileAction.DependencyService.PushNotificationActionService.CurrentUser = UsernameEntry.Text;

					var pushNotificationDeviceId = Plugin.DeviceInfo.CrossDeviceInfo.Current.Id;
					// The tag joins the device id and the typed user name with '#', for example
					// "abc123#jdoe". The continuation has no status check, so it runs whether
					// registration succeeded, faulted or was cancelled.
					_notificationRegistrationService.RegisterDeviceAsync(new[] { pushNotificationDeviceId + "#" + UsernameEntry.Text }).ContinueWith(task => {
                    if (string.IsNullOrEmpty(PushNotificationPage))
                         {
                            //must be blank, if it not blank getting navigating to wrong page
                            MobileAction.DependencyService.PushNotificationActionService.NotificationUser = string.Empty;
                            //User login details for push notification purpose
                            MobileAction.DependencyService.PushNotificationActionService.CurrentUser = UsernameEntry.Text;
                        }
                        else
                        {
                            // Every branch in this loop breaks, so only the first tagsNames entry
                            // is ever examined. For example, entry "abc#jdoe" with user jdoe gives
                            // NotificationUser "jdoe". With user "kim" it gives UserStatus.Valid
                            // as text. Either way PushNotificationStatus becomes true.
                            foreach (string deviceWithUser in tagsNames)
                            {
                                // Splitting "abc#jdoe" gives ["abc", "jdoe"]; index 0 is the
                                // device part and index 1 the user part.
                                string[] patternmatch = deviceWithUser.Split(new char[] { '#' });
                                if (patternmatch[0].Trim() != string.Empty)
                                {
                                    string name = patternmatch[1].Trim();

                                    // The comparison is ordinal and case-sensitive, and the typed
                                    // text is not trimmed, so "JDoe" does not match "jdoe".
                                    if (UsernameEntry.Text == name)
                                    {
										MobileAction.DependencyService.PushNotificationActionService.PushNotificationStatus = true;	
                                        MobileAction.DependencyService.PushNotificationActionService.NotificationUser = name;
                                        break;
                                    }
                                    else
                                    {
                                        MobileAction.DependencyService.PushNotificationActionService.NotificationUser = MobileAction.DependencyService.PushNotificationActionService.UserStatus.Valid.ToString();
										MobileAction.DependencyService.PushNotificationActionService.PushNotificationStatus = true;
                                        break;
                                    }
                                }
                                else
                                {
									// An entry with a blank device part is handled like a user
									// mismatch: the status is set and NotificationUser is Valid.
									MobileAction.DependencyService.PushNotificationActionService.PushNotificationStatus = true;
                                    MobileAction.DependencyService.PushNotificationActionService.NotificationUser = MobileAction.DependencyService.PushNotificationActionService.UserStatus.Valid.ToString();
                                    break;
                                }
                            }
                        }

                        // Shows the NoRecordsAvailable toast only when the shared user is Valid
                        // while the status flag is still false.
                        if ((MobileAction.DependencyService.PushNotificationActionService.NotificationUser == MobileAction.DependencyService.PushNotificationActionService.UserStatus.Valid.ToString()) && (!MobileAction.DependencyService.PushNotificationActionService.PushNotificationStatus))
                        {
                            MobileAction.DependencyService.PushNotificationActionService.PushNotificationStatus = false;
							Acr.UserDialogs.UserDialogs.Instance.Toast(MobileAction.Properties.Resources.NoRecordsAvailable);
                        }
                    });

                };

                // Subscribes to a static keyboard event. It recolours the button for its enabled
                // state, records the keyboard height, and shifts StackView so the focused field
                // stays above the keyboard.
                Common.Code.KeyboardCommonHelper.KeyboardChanged += (sender, e) =>
                {
                    if (!LoginButton.IsEnabled)
                    {
                        LoginButton.TextColor = disableButtonTextColor;
                        LoginButton.BackgroundColor = disableButtonBgColour;
                    }
                    else
                    {
                        LoginButton.TextColor = ButtonTextColor;
                        LoginButton.BackgroundColor = ButtonBgColor;
                    }

                    keyBoardHeight = (e.Height == 0) ? keyBoardHeight : e.Height;

                    // When the keyboard hides, any upward shift is removed and no offset is worked
                    // out.
                    if (!e.Visible)
                    {
                        StackView.TranslationY = 0;
                        return;
                    }

                    // The offset is the room left between the focused target's bottom and the
                    // keyboard top. For the password field the target is ButtonsGrid. Example:
                    // page bottom 800, stack top 100, grid bottom 500, keyboard 300 gives
                    // 800-100-500-300 = -100, so the stack moves up 100. Other focused fields
                    // leave the translation as it is.
                    double offset;
                    if (PasswordEntry.IsFocused)
                        offset = PageView.Bounds.Bottom - StackView.Bounds.Top - ButtonsGrid.Bounds.Bottom - e.Height;
                    else if (UsernameEntry.IsFocused)
                        offset = PageView.Bounds.Bottom - StackView.Bounds.Top - PasswordEntry.Bounds.Bottom - e.Height;
                    else
                        return;
                    
                    // A negative offset moves the stack up by that amount. Otherwise an earlier
                    // upward shift is undone, and a zero or positive translation is left alone.
                    if (offset < 0)
                        StackView.TranslationY = offset;
                    else 
                        if (StackView.TranslationY < 0)
                            StackView.TranslationY = 0;
                };

                // Pressing return moves focus from system id to user name to password. Each step
                // unfocuses the other fields first so only one entry holds focus.
                SystemIdEntry.Completed += (s,e) =>
                {
                    PasswordEntry.Unfocus();
                    SystemIdEntry.Unfocus();

                    UsernameEntry.Focus();
                };
                UsernameEntry.Completed += (s, e) =>
                {
                    SystemIdEntry.Unfocus();
                    UsernameEntry.Unfocus();

                    PasswordEntry.Focus();
                    // Not awaited, so focus moves at once while the scroll toward the Log in
                    // button runs on its own.
                    ScrollView.ScrollToAsync(LoginButton, ScrollToPosition.MakeVisible, false);
                };

                UsernameEntry.Focused += async (sender, args) =>
                {
                    await ScrollView.ScrollToAsync(LoginButton, ScrollToPosition.MakeVisible,false);
                };
                
                // Scrolls the switch into view when it takes focus.
                RememberMe.Focused += async (sender, args) =>
                {
                    await ScrollView.ScrollToAsync(RememberMe, ScrollToPosition.MakeVisible,false);
                };
                // Completing the password only shows ContentView; it does not start a login.
                PasswordEntry.Completed += (s, e) =>
                {
                    ContentView.IsVisible = true;
                };

                // Fires for any button property change, including the colour changes it makes
                // itself. The colour assignments are idempotent, so each one adds at most one
                // further pass. Reloading the resources first means a theme change since
                // construction is applied, and the closed-over locals are updated for the keyboard
                // handler too.
                LoginButton.PropertyChanged += (sender, args) =>
                {
                    disableButtonTextColor = (Color)App.Current.Resources["DisabledButtonTextColor"];
                    disableButtonBgColour = (Color)App.Current.Resources["DisabledButtonBackgroundColor"];
                    ButtonTextColor = (Color)App.Current.Resources["ButtonTextColor"];
                    ButtonBgColor = (Color)App.Current.Resources["ButtonBackgroundColor"];

                    var button = (Button)sender;
                    if (!button.IsEnabled)
                    {
                        button.TextColor = disableButtonTextColor;
                        button.BackgroundColor = disableButtonBgColour;
                    }
                    else
                    {
                        button.TextColor = ButtonTextColor;
                        button.BackgroundColor = ButtonBgColor;
                    }
                };
                
                SystemIdEntry.Focused += async (sender, args) =>
                {
                    await ScrollView.ScrollToAsync(SystemIdEntry, ScrollToPosition.MakeVisible, false);
                };
                PasswordEntry.Focused += async (sender, args) => {

                    // Refreshes the shared colour locals when the password field gains focus, then
                    // scrolls the Log in button into view.
                    disableButtonTextColor = (Color)App.Current.Resources["DisabledButtonTextColor"];
                    disableButtonBgColour = (Color)App.Current.Resources["DisabledButtonBackgroundColor"];
                    ButtonTextColor = (Color)App.Current.Resources["ButtonTextColor"];
                    ButtonBgColor = (Color)App.Current.Resources["ButtonBackgroundColor"];

                    await ScrollView.ScrollToAsync(LoginButton, ScrollToPosition.MakeVisible, false); 
                };
                RememberMe.Focused += async (sender, args) =>
                {
                    await ScrollView.ScrollToAsync(RememberMe, ScrollToPosition.MakeVisible,false);
                };

                // Sets the initial button colours, because the handlers above run only on later
                // changes.
                if (!LoginButton.IsEnabled)
                {
                    LoginButton.TextColor = disableButtonTextColor;
                    LoginButton.BackgroundColor = disableButtonBgColour;
                }
                else
                {
                    LoginButton.TextColor = ButtonTextColor;
                    LoginButton.BackgroundColor = ButtonBgColor;
                }
                
                // On iOS all entry, label and link fonts on the form are set to 15 points.
                if (Device.RuntimePlatform == "iOS")
                {
                    SystemIdEntry.FontSize = 15.0F;
                    UsernameEntry.FontSize = 15.0F;
                    PasswordEntry.FontSize = 15.0F;
                    lblAppVerName.FontSize = 15.0F;
                    ClearAdfsLink.FontSize = 15.0F;
                    PrivacyLink.FontSize = 15.0F;
                    lblPageLoadingText.FontSize = 15.0F;
                }


                // A non-empty value here means the entry already shows a system id when the page
                // opens, so the authentication type is resolved before the page is shown.
                string initialSystemId = SystemIdEntry.Text.Trim();
                if (!string.IsNullOrEmpty(initialSystemId))
                {
                    LoginViewModel.IsLoading = true;
                    // Setting SystemId blank first makes the second assignment a real change, even
                    // when the id is unchanged. Wait() blocks the constructor until
                    // SetAuthenticationType finishes, so the CanLogin check below sees its result.
                    Task.Run(async () =>
                    {
                        LoginViewModel.SystemId = string.Empty;
                        LoginViewModel.SystemId = initialSystemId;
                        await LoginViewModel.SetAuthenticationType(initialSystemId);
                    }).Wait();
                    Task.Run(() => LoginViewModel.SetCanLogin()).Wait();
                }
                // Runs the login command straight away only when Globals holds a non-empty value
                // and the view model reports that login is allowed.
                if (!String.IsNullOrEmpty(Telbera.MobileAction.Code.Globals.getInstance().getData()) && LoginViewModel.CanLogin)
                {
                    LoginButton.Command.Execute(this);
                }
                loginViewModel.IsLoading = false;

            }
            catch (Exception)
            {
                // Rethrows with the original stack trace, so a failure anywhere above stops the
                // page from being built.
                throw;
            }

        }
        
        public ViewModels.LoginViewModel LoginViewModel => (ViewModels.LoginViewModel)BindingContext;
        public Picker CloudUrlPicker { get; set; }
        public Entry CloudUrlEntry { get; set; }
        public string PushNotificationPage { get; set; }

        /// <summary>
        /// Always false, so the picker path is the one taken and CloudUrlEntry stays null.
        /// </summary>
        public bool IsTestMode => false;

        /// <summary>
        /// Returns whichever cloud control InitCloudUrl created; before that call it is null.
        /// </summary>
        public View CloudUrlView
        {
            get
            {
                return IsTestMode ? (View)CloudUrlEntry : CloudUrlPicker;
            }
        }

        /// <summary>
        /// Builds the cloud selector in code and inserts it first in CloudUrlLayout. The picker's
        /// SelectedIndex is bound to CloudUrlSelectedIndex, so picker position i means the i-th key
        /// of CloudUrls.
        /// </summary>
        private void InitCloudUrl()
        {
            if (IsTestMode)
            {
                CloudUrlEntry = new Entry()
                {
                    Placeholder = MobileAction.Properties.Resources.CloudUrl
                };
                CloudUrlEntry.SetBinding(Entry.TextProperty, "CloudName");
            }
            else
            {
                CloudUrlPicker = new Picker()
                {
                    Title = MobileAction.Properties.Resources.CloudUrl
                };
                if (Device.RuntimePlatform == "iOS")
                {
                    CloudUrlPicker.FontSize = 15.0F;
                }

                CloudUrlPicker.SetBinding(Picker.SelectedIndexProperty, "CloudUrlSelectedIndex");
                
                // Items are the dictionary keys in its enumeration order, which the bound index
                // relies on.
                foreach (var cloudUrl in Common.Models.CommonDictionary.CloudUrls)
                {
                    CloudUrlPicker.Items.Add(cloudUrl.Key);
                }
                // On iOS the selection is committed only when the picker is closed, not while the
                // wheel is scrolling.
                CloudUrlPicker.On<iOS>().SetUpdateMode(UpdateMode.WhenFinished);

            }
            CloudUrlView.AutomationId = "pcrCloudUrl";

            CloudUrlView.HorizontalOptions = LayoutOptions.FillAndExpand;
            CloudUrlView.VerticalOptions = LayoutOptions.CenterAndExpand;

            // The theme colours go through dynamic resources on the picker, so later resource
            // changes restyle it without rebuilding.
            CloudUrlPicker.SetDynamicResource(Picker.TextColorProperty, "ComboBoxTextColor");
            CloudUrlPicker.SetDynamicResource(Picker.BackgroundColorProperty, "ComboBoxBackgroundColor");

            CloudUrlLayout.Children.Insert(0, CloudUrlView);
            // Scrolls the cloud control into view when it takes focus.
            CloudUrlView.Focused += async (sender, args) =>
            {
                await ScrollView.ScrollToAsync(CloudUrlView, ScrollToPosition.MakeVisible, false);
            };
        }

        /// <summary>
        /// Reloads every localized caption on the form from the resources. Calling it after the
        /// resource culture changes relabels the page without rebuilding it.
        /// </summary>
        public void ReassignText()
        {
            if (IsTestMode)
            {
                CloudUrlEntry.Placeholder = MobileAction.Properties.Resources.CloudUrl;
            }
            else
            {
                CloudUrlPicker.Title = MobileAction.Properties.Resources.CloudUrl;
            }

            SystemIdEntry.Placeholder = MobileAction.Properties.Resources.SystemId;
            UsernameEntry.Placeholder = MobileAction.Properties.Resources.Username;
            PasswordEntry.Placeholder = MobileAction.Properties.Resources.Password;

            RememberMeLabel.Text = MobileAction.Properties.Resources.RememberMe;
            LoginButton.Text = MobileAction.Properties.Resources.Login;
            ClearAdfsLink.Text = MobileAction.Properties.Resources.ClearAdfs;
            PrivacyLink.Text = MobileAction.Properties.Resources.PrivacyLabel;
        }

        /// <summary>
        /// Moves the whole page content up by 360 units over 250 ms; InputUnfocused moves it back
        /// to 0 over the same time.
        /// </summary>
        void InputFocused(object sender, System.EventArgs args)
        {
            Content.LayoutTo(new Xamarin.Forms.Rectangle(0, -360, Content.Bounds.Width, Content.Bounds.Height), 250);
        }

        void InputUnfocused(object sender, System.EventArgs args)
        {
            Content.LayoutTo(new Xamarin.Forms.Rectangle(0, 0, Content.Bounds.Width, Content.Bounds.Height), 250);
        }

        /// <summary>
        /// On Android the logo is sized to 270 by 270. Raising LogoImage makes bindings read the
        /// getter again, which calls GetImageSource("Logo") anew.
        /// </summary>
        public void LoadLogoImage()
        {
            if (Device.RuntimePlatform == "Android")
            {
                LogoImg.HeightRequest = 270;
                LogoImg.WidthRequest = 270;
            }
            OnPropertyChanged("LogoImage");
        }

        /// <summary>
        /// Forwards to Dialog.ShowDialogBox and returns its result; the default type is
        /// Information.
        /// </summary>
        public async Task<bool> DisplayDialog(string title, string message, string cancelButton = null, Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType messageType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Information)
        {
            var result = await Dialog.ShowDialogBox(title, message, cancelButton, messageType);
            return result;
        }

        /// <summary>
        /// A null answer from the confirmation box becomes false through GetValueOrDefault, so
        /// callers get a plain yes or no.
        /// </summary>
        public async Task<bool> DisplayConfirmation(string title, string message, string confirmationButton = null, string cancelButton = null, Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType messageType = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Question)
        {
            var result = await Dialog.ShowConfirmationBox(title, message, confirmationButton, cancelButton, messageType);
            return result.GetValueOrDefault();
        }

        public async Task<bool> DisplayError(string title, string message, string cloudError = null)
        {
            // A non-empty trimmed cloud error replaces the message. For example, "  Timeout " is
            // shown as "Timeout", while null or blank keeps the given message.
            message = !string.IsNullOrEmpty(Common.Extensions.Functions.SafeTrim(cloudError)) ? Common.Extensions.Functions.SafeTrim(cloudError) : message;

            var result = await Dialog.ShowDialogBox(title, message, MobileAction.Properties.Resources.OK, Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Error);
            return result;

        }

        private void ShowAlert(string message)
        {
            // Shows the warning alert on the main thread, so it can be called from a background
            // continuation.
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => DisplayAlert(Properties.Resources.Warning, message, "OK").ContinueWith((task) => { if (task.IsFaulted) throw task.Exception; }));
        }
    }
}
