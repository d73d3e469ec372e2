/*
 * Runs the login screen. On construction it restores saved settings and the theme, and may try to
 * log in automatically. For the entered system id it decides between three sign-in methods:
 * username and password, Azure AD through MSAL, or ADFS through ADAL. The login command is enabled
 * only when the fields that method needs are filled. A login authenticates, fetches the
 * configuration and theme, saves settings and pushes the main page. State is shared through
 * CloudClient.Instance, Application.Instance, Config.loginStatus and the static
 * PushNotificationActionService fields. SetAuthenticationType must run before SetCanLogin and
 * Authenticate can give meaningful results, because it fills the private sign-in fields they read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Linq;
using Acr.UserDialogs;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Code;
using Telbera.Common.Controls;
using Telbera.Common.Extensions;
using Telbera.Common.Models;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Code.AppVersion;
using Telbera.MobileAction.DataModels;
using Telbera.MobileAction.DataModels.DemoModel;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using ImageFunctions = Telbera.MobileAction.Extensions.ImageFunctions;
using Setter = Xamarin.Forms.Setter;
using CloudClient = Telbera.MobileAction.Code.CloudClient;
using Functions = Telbera.Common.Extensions.Functions;
using AppInfo = Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud.AppInfo;

namespace Telbera.MobileAction.ViewModels
{
    /// <summary>
    /// Overrides the credential properties of Credentials so each change raises PropertyChanged and
    /// refreshes LoginCommand. It raises its own PropertyChanged event rather than a base one.
    /// </summary>
    public class LoginViewModel : Credentials, IThemeViewModel, INotifyPropertyChanged
    {
        #region Properties

        private bool _isLoading;
        private bool _rememberMeVisible;
        private bool _rememberMe;
        /// <summary>
        /// Set only by the Azure AD branch of SetAuthenticationType and null until then.
        /// SetCanLogin reads its Length only in the Azure AD case.
        /// </summary>
        private string[] _scopes;
        private string _pageLoadingText;
        private bool _canLogin;
        /// <summary>
        /// Has three states. Null means no result yet, or a check is running, and shows no image.
        /// False means disconnected and true means connected.
        /// </summary>
        private bool? _isCloudConnected;

        /// <summary>
        /// _usName, _psWord, _resource, _clientId, _returnUrl and _authorizeUri come from the ADFS
        /// or SSO lookup in SetAuthenticationType. For Azure AD and ADFS, _usName and _psWord are
        /// sent to the cloud in place of the typed Username and Password.
        /// </summary>
        private string _usName = string.Empty;
        private string _psWord = string.Empty;
        private string _resource = string.Empty;
        private string _clientId = string.Empty;
        private string _returnUrl = string.Empty;
        private string _deviceId = string.Empty;
        private string _connAction = string.Empty;
        private string _authorizeUri = string.Empty;
        /// <summary>
        /// Cancel triggers this source. Login passes its token only to GetConfiguration. Login
        /// replaces the source after a cancellation, because a cancelled source stays cancelled and
        /// would abort every later request at once.
        /// </summary>
        private CancellationTokenSource cts = new CancellationTokenSource();

        public WelralinTheme App { get; set; }
        public LoginPage Page { get; protected set; }

        /// <summary>
        /// A new image source is built on every read, so bindings pick up a changed logo only when
        /// LoadLogoImage raises the change.
        /// </summary>
        public ImageSource Logo { get { return ImageFunctions.GetImageSource("Logo"); } }

        /// <summary>
        /// Reads Page, so Page must be set before a binding reads it. The constructor's SizeChanged
        /// handler raises the change on rotation.
        /// </summary>
        public bool IsLandscape { get { return Page.IsLandscape(); } }
        public bool IsPortrait { get { return Page.IsPortrait(); } }

        public bool RememberMe
        {
            // Hiding the checkbox forces this to false even when _rememberMe is true. With ADFS,
            // or when the configuration hides remember-me, the password is therefore never kept.
            get { return _rememberMe && RememberMeVisible; }
            set
            {
                if (_rememberMe != value)
                {
                    _rememberMe = value;
                    OnPropertyChanged(nameof(RememberMe));
                }
            }
        }

        public string PageLoadingText
        {
            get { return _pageLoadingText; }
            set
            {
                if (_pageLoadingText != value)
                {
                    _pageLoadingText = value;
                    OnPropertyChanged(nameof(PageLoadingText));
                }
            }
        }

        /// <summary>
        /// Maps between a display key and a URL by position in CommonDictionary.CloudUrls. For
        /// example, with entries {A:u1, B:u2} and CloudUrl u2, the index is 1 and the name is B.
        /// </summary>
        public string CloudName
        {
            get
            {
                if (CloudUrlSelectedIndex < 0)
                {
                    return null;
                }
                return CommonDictionary.CloudUrls.ElementAt(CloudUrlSelectedIndex).Key;
            }
            set
            {
                // IndexOf gives -1 for an unknown name. The index setter turns -1 into a null
                // CloudUrl.
                CloudUrlSelectedIndex = CommonDictionary.CloudUrls.Keys.ToList().IndexOf(value);
            }
        }

        public override string CloudUrl
        {
            get { return base.CloudUrl; }
            set
            {
                if (base.CloudUrl != value)
                {
                    base.CloudUrl = value;
                    OnPropertyChanged(nameof(CloudUrl));
                    OnPropertyChanged(nameof(CloudName));
                    // UpdateCloudConnectedImage is async void. It returns at its first await, so
                    // the setter does not wait for the reachability check.
                    UpdateCloudConnectedImage();
                    Functions.ChangeCommandCanExecute(LoginCommand);
                }
            }
        }

        public int CloudUrlSelectedIndex
        {
            get
            {
                // Recomputed from CloudUrl on every read. A URL missing from the dictionary, such
                // as a hardcoded one, gives -1, and CloudName is then null.
                return CommonDictionary.CloudUrls.Values.ToList().IndexOf(CloudUrl);
            }
            set
            {
                // A negative value clears the URL. Any other value must be below the dictionary's
                // count, or ElementAt throws ArgumentOutOfRangeException.
                CloudUrl = value < 0 ? null : CommonDictionary.CloudUrls.ElementAt(value).Value;
            }
        }

        public bool CloudUrlVisible
        {
            get
            {
                // The cloud picker is shown only when no hardcoded cloud URL is configured.
                // SystemIdVisible applies the same rule to the system id.
                return string.IsNullOrEmpty(CustomerRelatedConstants.HardcodedCloudUrl);
            }
        }

        public bool SystemIdVisible
        {
            get
            {
                return string.IsNullOrEmpty(CustomerRelatedConstants.HardcodedSystemId);
            }
        }

        public override string SystemId
        {
            get
            {
                return base.SystemId;
            }
            set
            {
                // The value is normalised before the comparison, so input that normalises to the
                // current id raises no change and starts no new lookup.
                value = value.ToValidSystemId();
                if (base.SystemId != value)
                {
                    base.SystemId = value;
                    OnPropertyChanged(nameof(SystemId));
                    // The returned Task is not awaited. The method type switches later, and that
                    // switch recomputes CanLogin through the AuthenticationType setter.
                    SetAuthenticationType(value);
                    Functions.ChangeCommandCanExecute(LoginCommand);
                }
            }
        }

        public override string Username
        {
            get
            {
                return base.Username;
            }
            set
            {
                if (base.Username != value)
                {
                    // The comparison uses the raw value but the stored value is trimmed. Setting
                    // "bob " while "bob" is stored passes the check, stores "bob" again and still
                    // raises the notifications.
                    base.Username = value.SafeTrim();
                    OnPropertyChanged(nameof(Username));
                    Functions.ChangeCommandCanExecute(LoginCommand);
                    SetCanLogin();
                }
            }
        }

        public override string Password
        {
            get
            {
                return base.Password;
            }
            set
            {
                if (base.Password != value)
                {
                    base.Password = value;
                    OnPropertyChanged(nameof(Password));
                    Functions.ChangeCommandCanExecute(LoginCommand);
                    SetCanLogin();
                }
            }
        }
        public override string DeviceId
        {
            get { return base.DeviceId; }
            set
            {
                if (base.DeviceId != value)
                {
                    base.DeviceId = value;
                    OnPropertyChanged(nameof(DeviceId));
                    Functions.ChangeCommandCanExecute(LoginCommand);
                }
            }
        }
        public override string ConnAction
        {
            get { return base.ConnAction; }
            set
            {
                if (base.ConnAction != value)
                {
                    base.ConnAction = value;
                    OnPropertyChanged(nameof(ConnAction));
                    Functions.ChangeCommandCanExecute(LoginCommand);
                }
            }
        }

        /// <summary>
        /// Kept on the shared CloudClient.Instance rather than in this view model. A later
        /// LoginViewModel therefore starts with the last method that was chosen.
        /// </summary>
        public AuthenticationType AuthenticationType
        {
            get { return CloudClient.Instance.AuthenticationType; }
            set
            {
                if (CloudClient.Instance.AuthenticationType != value)
                {
                    CloudClient.Instance.AuthenticationType = value;
                    OnPropertyChanged(nameof(UsernameVisible));
                    OnPropertyChanged(nameof(PasswordVisible));
                    OnPropertyChanged(nameof(AuthenticationType));
                    SetCanLogin();
                }
            }
        }

        public bool UsernameVisible
        {
            // Username and password entries are shown only for ServiceMgt. The other methods take
            // their credentials from the lookup values.
            get { return AuthenticationType == AuthenticationType.ServiceMgt; }
        }

        public bool PasswordVisible
        {
            get { return AuthenticationType == AuthenticationType.ServiceMgt; }
        }

        public bool ClearAdfsVisible
        {
            get { return AuthenticationType == AuthenticationType.Adfs; }
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (_isLoading != value)
                {
                    _isLoading = value;
                    OnPropertyChanged(nameof(IsLoading));
                    OnPropertyChanged(nameof(ContentOpacity));
                }
            }
        }

        /// <summary>
        /// Content is dimmed to 20% opacity while a login is in progress.
        /// </summary>
        public double ContentOpacity { get { return IsLoading ? 0.2 : 1; } }

        public bool CanLogin
        {
            get { return _canLogin; }
            set
            {
                if (_canLogin != value)
                {
                    _canLogin = value;
                    OnPropertyChanged(nameof(CanLogin));
                }
            }
        }

        public BaseApplication Application { get { return MobileAction.Code.Application.Instance; } }

        public bool RememberMeVisible
        {
            // Forced to false under ADFS whatever was stored. Through the RememberMe getter, this
            // also turns RememberMe off.
            get { return _rememberMeVisible && AuthenticationType != AuthenticationType.Adfs; }
            set
            {
                if (_rememberMeVisible != value)
                {
                    _rememberMeVisible = value;
                    OnPropertyChanged(nameof(RememberMeVisible));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool? IsCloudConnected
        {
            get { return _isCloudConnected; }
            set
            {
                if (_isCloudConnected != value)
                {
                    _isCloudConnected = value;
                    OnPropertyChanged(nameof(IsCloudConnected));
                    OnPropertyChanged(nameof(CloudConnectedImage));
                }
            }
        }

        #endregion

        #region Events

        public void LoadLogoImage()
        {
            OnPropertyChanged(nameof(Logo));
        }


        public string AppVersion => DeviceService.Instance.BundleVersion;

        public ImageSource CloudConnectedImage
        {
            get
            {
                if (IsCloudConnected == null)
                {
                    return null;
                }
                // A false result shows the disconnected icon and true shows the connected one.
                return IsCloudConnected.Value == false ? ImageFunctions.GetImageSource("CloudDisconnected") : ImageFunctions.GetImageSource("CloudConnected");
            }
        }

        public ImageSource CancelImage { get { return ImageFunctions.GetImageSource("CloudDisconnected"); } }

        #endregion
        #region Commands

        public ICommand DemoCommand { get; protected set; }

        public ICommand LoginCommand { get; protected set; }

        public ICommand CheckCloudCommand { get; protected set; }

        public ICommand ClearAdfsCommand { get; protected set; }

        public ICommand PrivacyLinkCommand { get; protected set; }

        public ICommand CloudCommand { get; protected set; }

        public ICommand CancelCommand { get; protected set; }

        #endregion

        /// <summary>
        /// The order matters. Push notification data is copied first, then the commands are
        /// created, then settings are loaded, then CanLogin is computed, and then auto-login and
        /// notification navigation run. Each step reads what the one before it set.
        /// </summary>
        public LoginViewModel(LoginPage page, string NotificationPage = "", bool callingFromLogOut = false)
        {
            page.SizeChanged += (s, e) =>
            {
                OnPropertyChanged(nameof(IsLandscape));
                OnPropertyChanged(nameof(IsPortrait));
            };
            // Push notification settings are copied into the static service fields only on
            // Android. On other platforms those fields keep whatever values they already had.
            if (DeviceInfo.Platform.ToString() == "Android")
            {
                PushNotifications pushNotifications = ConfigurationManager.GetPushNotifications();
                if (pushNotifications != null)
                {
                    PushNotificationActionService.PushNotificationAppName = pushNotifications.AppName;
                    PushNotificationActionService.PushNotificationPageName = pushNotifications.PageName;
                    PushNotificationActionService.PushNotificationMessage = pushNotifications.NotificationMessage;
                }
            }
            PageLoadingText = Resources.Loading;
            Page = page;
            // DoLoading toggles IsLoading around the call. Login also sets IsLoading itself at its
            // start and end.
            DemoCommand = new Command(async () => await Functions.DoLoading(() => Login(page, isDemo: true), (i) => IsLoading = i));
            // The can-execute check returns the CanLogin field. The button state changes only when
            // ChangeCommandCanExecute runs after CanLogin has been updated.
            LoginCommand = new Command(async () => await Functions.DoLoading(() => Login(page, isDemo: false), (i) => IsLoading = i), () => CanLogin);
            CancelCommand = new Command(Cancel);
            CheckCloudCommand = new Command(UpdateCloudConnectedImage);
            ClearAdfsCommand = new Command(() => { ClearAdfsToken(); UserDialogs.Instance.Toast(Resources.AdfsCleared); });
            PrivacyLinkCommand = new Command(async () => await Launcher.OpenAsync(new Uri(Resources.PrivacyLink)));
            // Runs synchronously. Its property assignments start the cloud check and the method
            // lookup for the stored values, and it must come before SetCanLogin so the saved
            // fields are in place.
            LoadSettingsAsync();
            SetCanLogin();
            // Opening the page after a logout skips auto-login, so the user is not signed straight
            // back in.
            if (!callingFromLogOut)
            {
                // TryAutoLogin is async void. The constructor carries on without waiting, so the
                // notification branch below can navigate before auto-login has finished.
                TryAutoLogin(page, NotificationPage);
            }
            // Navigates for a notification only when this page was opened from one and an earlier
            // Authenticate stored a successful result in Config.loginStatus.
            if (NotificationPage != "" && Config.loginStatus == true)
            {
                if (PushNotificationActionService.NotificationUser == PushNotificationActionService.UserStatus.Invalid.ToString())
                {
                    UserDialogs.Instance.Toast(Resources.NoRecordsAvailable);
                    // ClearPushNotification empties the page and app names first. The
                    // MasterDetailMainPage created next therefore receives empty strings, not the
                    // notification's target.
                    ClearPushNotification();
                    var appTheme = new MasterDetailMainPage(this, PushNotificationActionService.PushNotificationPageName, PushNotificationActionService.PushNotificationAppName, false);
                    MobileAction.Code.Application.Instance.Page = appTheme;
                    page.Navigation.PushAsync(appTheme);
                }
                else
                {
                    // A valid user is taken straight to the notification's page only when both the
                    // page name and the app name are present.
                    if (!string.IsNullOrEmpty(PushNotificationActionService.PushNotificationPageName) && !string.IsNullOrEmpty(PushNotificationActionService.PushNotificationAppName))
                    {
                        var appTheme = new MasterDetailMainPage(this, PushNotificationActionService.PushNotificationPageName, PushNotificationActionService.PushNotificationAppName, false);
                        MobileAction.Code.Application.Instance.Page = appTheme;
                        page.Navigation.PushAsync(appTheme);
                    }
                }
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Clearing to null first hides the icon while the check runs. The awaited result is then
        /// written back whether it is true or false.
        /// </summary>
        private async void UpdateCloudConnectedImage()
        {
            IsCloudConnected = null;
            var result = await CloudClient.Instance.CheckCloudStatus(CloudUrl);
            IsCloudConnected = result;
        }

        /// <summary>
        /// Each method has its own required fields. ServiceMgt needs the typed values, so CloudUrl
        /// and SystemId "X" with Username "u" and an empty Password gives false. Azure AD needs the
        /// lookup values and at least one scope. ADFS checks neither CloudUrl nor SystemId. Any
        /// other method disables login.
        /// </summary>
        public void SetCanLogin()
        {
            if (AuthenticationType == AuthenticationType.ServiceMgt)
            {
                CanLogin = !string.IsNullOrEmpty(CloudUrl)
                        && !string.IsNullOrEmpty(SystemId)
                        && !string.IsNullOrEmpty(Username)
                        && !string.IsNullOrEmpty(Password);
            }
            else if (AuthenticationType == AuthenticationType.AzureActiveDirectory)
            {
                CanLogin = !string.IsNullOrEmpty(CloudUrl)
                        && !string.IsNullOrEmpty(SystemId)
                        && !string.IsNullOrEmpty(_clientId)
                        && _scopes.Length != 0
                        && !string.IsNullOrEmpty(_authorizeUri)
                        && !string.IsNullOrEmpty(_usName)
                        && !string.IsNullOrEmpty(_psWord);
            }
            else if (AuthenticationType == AuthenticationType.Adfs)
            {
                CanLogin = !string.IsNullOrEmpty(_resource)
                        && !string.IsNullOrEmpty(_clientId)
                        && !string.IsNullOrEmpty(_returnUrl)
                        && !string.IsNullOrEmpty(_authorizeUri)
                        && !string.IsNullOrEmpty(_usName)
                        && !string.IsNullOrEmpty(_psWord);
            }
            else
            {
                CanLogin = false;
            }
        }

        private void Cancel()
        {
            // Only the GetConfiguration request inside Login observes this token. Authentication
            // and the theme download continue regardless.
            cts.Cancel();
        }

        /// <summary>
        /// Clears the ADAL token cache and the authenticator's ADFS state only under ADFS when an
        /// authority URL is known. Any exception from that clearing is swallowed. AdfsTokenData is
        /// cleared on every call, whatever the method.
        /// </summary>
        public void ClearAdfsToken()
        {
            if (AuthenticationType == AuthenticationType.Adfs)
            {
                try
                {
                    if (!string.IsNullOrEmpty(_authorizeUri))
                    {
                        // The second argument switches off ADAL's authority validation for this
                        // context.
                        var authenticationContext = new AuthenticationContext(_authorizeUri, false);
                        authenticationContext.TokenCache.Clear();
                        AdalAuthentication.Authenticator.ClearADFS();
                    }

                }
                catch (Exception)
                {

                }
            }
            AdalAuthentication.Instance.AdfsTokenData = null;
        }

        /// <summary>
        /// Only the Azure AD method clears the access token. The sign-out Task is not awaited.
        /// </summary>
        public void ClearAadToken()
        {
            if (AuthenticationType == AuthenticationType.AzureActiveDirectory)
            {
                MsalAuthentication.Instance.AccessToken = string.Empty;
                MsalAuthentication.Instance.SignOutAsync();
            }
        }
        /// <summary>
        /// Re-runs the method lookup so the private fields match the current SystemId. Azure AD or
        /// ADFS then signs in with its identity provider first, while ServiceMgt goes straight to
        /// the cloud. The cloud login is attempted only after a successful provider sign-in.
        /// </summary>
        private async Task<bool> Authenticate()
        {
            var result = true;
            // Cleared before the attempt so crash reports from a failed login are not tagged with
            // the previous user.
            CrashesService.UserName = string.Empty;
            await SetAuthenticationType(SystemId);
            if (AuthenticationType == AuthenticationType.AzureActiveDirectory)
            {
                MsalAuthentication.Instance.InitializeAuthentication(_clientId, _scopes, _authorizeUri);
                result = await MsalAuthentication.Instance.SignInAsync();
            }
            else if (AuthenticationType == AuthenticationType.Adfs)
            {
                var resultCode = await AdalAuthentication.Authenticator.Authenticate(_resource, _clientId, _returnUrl, _authorizeUri);
                result = resultCode == AuthenticationResultCode.Successful;
            }
            if (result)
            {
                // The old session is cleared before the new connection info is installed, so the
                // cloud login starts without a previous session.
                SessionManager.Instance.ClearSession();
                // ServiceMgt sends the typed Username and Password. Azure AD and ADFS send _usName
                // and _psWord from the lookup.
                CloudClient.Instance.ConnectionInfo = new ConnectionInfo(CloudUrl, SystemId, AuthenticationType == AuthenticationType.ServiceMgt ? Username : _usName, AuthenticationType == AuthenticationType.ServiceMgt ? Password : _psWord, false, DeviceId, ConnAction);
                CloudClient.Instance.SessionManager = SessionManager.Instance;
                result = await CloudClient.Instance.Authenticate();
            }
            if (AuthenticationType == AuthenticationType.Adfs && result == true)
            {

                // This connection info only supplies the dictionary for the telemetry record, with
                // the ADFS token data in the username position. It is not given to CloudClient.
                var connectionInfo = new ConnectionInfo(CloudUrl, SystemId, AdalAuthentication.Instance.AdfsTokenData, string.Empty, false, _deviceId, _connAction);
                CrashesService.UserName = AdalAuthentication.Instance.AdfsTokenData; //ADFS Username
                CrashesService.TrackInfo(null, connectionInfo.ToDictionary(), null, "ADFS USER LOGIN");

            }
            if (!result)
            {
                // ClearAdfsToken checks the method itself, so for the other methods this only
                // clears AdfsTokenData.
                ClearAdfsToken();
            }
            // Stored for the constructor, which reads it to decide whether a notification may open
            // its target page.
            Config.loginStatus = result;
            return result;
        }

        private void LoadSettingsAsync()
        {
            // Reads every key this class saves. SaveCredentialsWithoutPassword,
            // SaveCredentialsConsideringConfiguration and the theme save in Login all write to
            // these keys.
            var settings = SettingsService.Instance.LoadSettings("CloudUrl", "SystemId", "Username", "Password", "RememberMe", "IsDemo", "Configuration", "ThemeName", "ThemeXmlDefinition", "DeviceId", "ConnAction");

            // This local shadows the CloudUrl property, which is why the property is reached
            // through this. A hardcoded URL wins over the stored one unless it is null, and an
            // empty hardcoded value leads to the first dictionary entry below.
            var CloudUrl = CustomerRelatedConstants.HardcodedCloudUrl ?? settings["CloudUrl"];
            // ConnAction is reset to "Login" on every load, whatever was stored.
            this.ConnAction = "Login"; //default connAction value while login
            this.DeviceId = settings["DeviceId"];
            if (this.DeviceId == null)
            {
                // A new GUID is made only when none is stored. Login saves it through
                // SaveCredentialsWithoutPassword, so until the first login a new one is generated
                // on each start.
                this.DeviceId = Guid.NewGuid().ToString();
            }
            if (string.IsNullOrEmpty(CloudUrl))
            {
                // With no URL, the first entry of CommonDictionary.CloudUrls is selected.
                CloudUrlSelectedIndex = 0;
            }
            else
            {
                this.CloudUrl = CloudUrl;
            }

            // The SystemId setter normalises the value and starts SetAuthenticationType without
            // waiting for it.
            SystemId = CustomerRelatedConstants.HardcodedSystemId ?? settings["SystemId"];
            Username = settings["Username"];

            // The "Configuration" setting holds the AppConf JSON written by
            // SaveCredentialsConsideringConfiguration after a successful login.
            var pw = settings["Configuration"];

            MobileAction.Code.Application.Instance.LoadConfiguration(pw);
            // Theme resources are applied only when a Xamarin.Forms Application exists.
            if (Xamarin.Forms.Application.Current != null)
            {
                var themeName = settings["ThemeName"];
                MobileAction.Code.Application.Instance.CustomXMLDefinition = settings["ThemeXmlDefinition"];
                var root = string.Empty;
                // The theme name is chosen from the stored XML. Null leaves SelectedTheme
                // unchanged and applies no resources. An empty string selects DefaultTheme.
                // Otherwise the root element's local name is used, so a root named Dark selects
                // Dark.
                if (MobileAction.Code.Application.Instance.CustomXMLDefinition != null)
                {
                    if (MobileAction.Code.Application.Instance.CustomXMLDefinition != string.Empty)
                    {
                        var xElement = XDocument.Parse(MobileAction.Code.Application.Instance.CustomXMLDefinition).Root;
                        if (xElement != null) root = xElement.Name.LocalName.ToString();
                    }
                    else
                    {
                        root = "DefaultTheme";
                    }

                    if (root == "DefaultTheme")
                    {
                        MobileAction.Code.Application.Instance.Configuration.SelectedTheme = "DefaultTheme";
                    }
                    else
                    {
                        MobileAction.Code.Application.Instance.Configuration.SelectedTheme = root;
                    }
                }
                if (MobileAction.Code.Application.Instance.CustomXMLDefinition != null)
                {
                    // The colours in the styles below are read from CurrentReources after
                    // AdjustTheme returns. Each style is added without a key, so it is implicit
                    // and applies only to controls of exactly that type. ExtendedSearchBar is
                    // styled, but a plain SearchBar is not.
                    ResourceDictionary res = AdjustThemes.AdjustTheme(MobileAction.Code.Application.Instance.CustomXMLDefinition, MobileAction.Code.Application.Instance.Configuration.SelectedTheme);
                    res.Add(new Style(typeof(Label))
                    {
                        Setters =
                        {
                            new Setter
                            {
                                Property = Label.TextColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.LabelTextColor
                            }
                        }
                    });
                    res.Add(new Style(typeof(Picker))
                    {
                        Setters =
                        {
                            new Setter
                            {
                                Property = VisualElement.BackgroundColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
                            },
                            new Setter
                            {
                                Property = Picker.TextColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxTextColor
                            }
                        }
                    });

                    res.Add(new Style(typeof(DatePicker))
                    {
                        Setters =
                        {
                            new Setter
                            {
                                Property = VisualElement.BackgroundColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
                            },
                            new Setter
                            {
                                Property = DatePicker.TextColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxTextColor
                            }
                        }
                    });

                    res.Add(new Style(typeof(TimePicker))
                    {
                        Setters =
                        {
                            new Setter
                            {
                                Property = VisualElement.BackgroundColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
                            },
                            new Setter
                            {
                                Property = TimePicker.TextColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxTextColor
                            }
                        }
                    });

                    res.Add(new Style(typeof(Entry))
                    {
                        Setters =
                        {
                            new Setter
                            {
                                Property = VisualElement.BackgroundColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
                            },
                            new Setter
                            {
                                Property = Entry.TextColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxTextColor
                            },
                            new Setter
                            {
                                Property = Entry.PlaceholderColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.PlaceholderTextColor
                            }
                        }
                    });
                    res.Add(new Style(typeof(ExtendedSearchBar))
                    {
                        Setters =
                        {
                            new Setter
                            {
                                Property = VisualElement.BackgroundColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
                            },
                            new Setter
                            {
                                Property = SearchBar.TextColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxTextColor
                            },
                            new Setter
                            {
                                Property = SearchBar.PlaceholderColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.PlaceholderTextColor
                            }
                        }
                    });
                    res.Add(new Style(typeof(ExtendedEditor))
                    {
                        Setters =
                        {
                            new Setter
                            {
                                Property = VisualElement.BackgroundColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
                            },
                            new Setter
                            {
                                Property = Editor.TextColorProperty,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxTextColor
                            }
                        }
                    });
                    res.Add(new Style(typeof(ThemeActivityIndicator))
                    {
                        Setters =
                        {
                            new Setter
                            {
                                Property = ActivityIndicator.ColorProperty ,
                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
                            },
                        }
                    });
                    // Replacing the application's Resources drops any dictionary that was there
                    // before. Login builds the same list of styles for the same reason.
                    Xamarin.Forms.Application.Current.Resources = res;
                    MobileAction.Code.Application.Instance.LoadLoginImage();
                    RefreshBackground();
                }

            }

            // Comes from the configuration loaded above. When set, the stored password is ignored
            // and remember-me stays off.
            var nonPasswordSystem = Telbera.MobileAction.Code.Application.Instance.Configuration.HideRememberMeAndDoNotSavePassword;

            Password = nonPasswordSystem
                ? string.Empty
                : settings["Password"];
            // Matches bool.ToString output case-insensitively, so "True" or "true" turns
            // remember-me on and a missing value leaves it off.
            RememberMe = !nonPasswordSystem
                && bool.TrueString.Equals(settings["RememberMe"], StringComparison.OrdinalIgnoreCase);
            // The remember-me option is offered only once both a system id and a username are
            // known, and only when the configuration allows it.
            if (!string.IsNullOrEmpty(SystemId) && !string.IsNullOrEmpty(Username))
            {
                RememberMeVisible = !nonPasswordSystem;
            }
            else
            {
                RememberMeVisible = false;
            }

            // Restored so TryAutoLogin can go back into demo mode.
            MobileAction.Code.Application.Instance.IsDemo = bool.TrueString.Equals(settings["IsDemo"], StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Refreshes the method first so CanLogin and AuthenticationType match the stored system
        /// id. Azure AD takes a separate silent path. Otherwise auto-login happens only when
        /// remember-me is on and either the fields are complete or demo mode was saved.
        /// </summary>
        public async void TryAutoLogin(LoginPage page, string NotificationPage = "")
        {
            await this.SetAuthenticationType(SystemId);
            // For Azure AD, a login is attempted when Globals holds no data and no notification
            // page was passed. If it throws, the MSAL sign-out runs, and the remember-me path is
            // never reached.
            if (string.IsNullOrEmpty(Globals.getInstance().getData()) && string.IsNullOrEmpty(NotificationPage) && AuthenticationType == AuthenticationType.AzureActiveDirectory)
            {
                try
                {
                    await this.Login(page, isDemo: false); 
                }
                catch (Exception)
                {
                    await MsalAuthentication.Instance.SignOutAsync();
                }
                return;
            }
            if (CanLogin || Telbera.MobileAction.Code.Application.Instance.IsDemo)
            {
                if (RememberMe)
                {
                    // The page's LoginClicked handlers are invoked before the login starts.
                    page.LoginClicked?.Invoke(page, EventArgs.Empty);
                    await this.Login(page, isDemo: Telbera.MobileAction.Code.Application.Instance.IsDemo);
                }
            }

        }

        /// <summary>
        /// Runs at the start of every Login, so the cloud URL, system id, username, device id and
        /// connection action are saved even when the login then fails. The password is never
        /// written here.
        /// </summary>
        private void SaveCredentialsWithoutPassword()
        {        
            var keyValues = new Dictionary<string, string>
            {
                { nameof(CloudUrl), CloudUrl },
                { nameof(SystemId), SystemId },
                { nameof(Username), Username },
                { nameof(DeviceId), DeviceId },  //device details to send with conn. action
                { nameof(ConnAction), ConnAction }
            };
            Common.Code.SettingsService.Instance.SaveSettings(keyValues);
        }

        /// <summary>
        /// Static, so it can run without a view model. The password is written only when rememberMe
        /// is true: ("x", false) stores an empty Password and RememberMe "False". The Configuration
        /// key is written only when a configuration is given.
        /// </summary>
        public static void SaveCredentialsConsideringConfiguration(string password, bool rememberMe, bool isDemo = false, AppConf configuration = null)
        {
            var keyValues = new Dictionary<string, string>
            {
                { "IsDemo", isDemo.ToString() },
                { "Password", rememberMe ? password : string.Empty },
                { "RememberMe", rememberMe.ToString() }
            };
            if (configuration != null)
            {
                keyValues.Add("Configuration", configuration.ToJson());
            }
            Common.Code.SettingsService.Instance.SaveSettings(keyValues);
        }

        /// <summary>
        /// Re-raises the connection icon and logo notifications and reloads the login image, so
        /// bindings pick up theme changes.
        /// </summary>
        public void RefreshBackground()
        {
            OnPropertyChanged(nameof(CloudConnectedImage));
            MobileAction.Code.Application.Instance.LoadLoginImage();
            LoadLogoImage();
        }

        /// <summary>
        /// Checks cloud status first, and an empty status stops the login with an error. Online or
        /// in demo mode, it authenticates (skipped in demo), loads the configuration, applies and
        /// saves the theme, and pushes the main page. When the device is offline and not in demo
        /// mode, it only shows a dialog. IsLoading is reset at the end of every path except the
        /// early return on an empty status.
        /// </summary>
        public async Task<bool> Login(LoginPage page, bool isDemo)
        {
            this.IsLoading = true;
            SaveCredentialsWithoutPassword();
            var userData = new UserData
            {
                UserName = Username,
                Password = Password,
                SystemId = SystemId,
                CloudUrl = CloudUrl,
                DeviceId = DeviceId,
                ConnAction = ConnAction
            };

            await CloudClient.Instance.GetCloudStatus();
            var cloudStatus = CloudClient.CloudStatus;

            // An empty status string means the cloud could not be reached. Login returns false and
            // resets IsLoading.
            if (string.IsNullOrEmpty(cloudStatus))
            {
                await page.DisplayError(Telbera.MobileAction.Code.Application.Instance.Title, Resources.Cloud,
                    $"{Resources.CloudClient} {Resources.CloudError}");
                this.IsLoading = false;
                return false;
            }

            CloudClient.Instance.IsServiceModeOn = false;
            bool result;
            if (isDemo || DeviceService.Instance.IsOnline)
            {
                result = false;
                if (!isDemo)
                {
                    result = await Authenticate();
                }
                // Demo mode counts as success even though Authenticate is never called.
                result |= isDemo; // return true for Demo

                if (result)
                {
                    PageLoadingText = Resources.InitialConfigLoadingText;

                    // This default remains if GetConfiguration is cancelled, because the
                    // assignment below never completes.
                    var configuration = new AppConf { SelectedTheme = "DefaultTheme" };

                    try
                    {
                        configuration = isDemo
                            ? new AppConf { SelectedTheme = "DefaultTheme" }
                            : await CloudClient.Instance.GetConfiguration(cts.Token);
                    }
                    catch (OperationCanceledException)
                    {
                        // A fresh source lets the next attempt run. Login carries on with the
                        // default configuration and shows the cancelled text.
                        cts = new CancellationTokenSource();
                        PageLoadingText = string.Format(Resources.CancelLoading, Resources.InitialConfigLoadingText);
                    }

                    // Hardcoded theme and title constants override whatever the server sent.
                    if (!string.IsNullOrEmpty(CustomerRelatedConstants.HardcodedTheme))
                    {
                        configuration.SelectedTheme = CustomerRelatedConstants.HardcodedTheme;
                    }

                    if (!string.IsNullOrEmpty(CustomerRelatedConstants.HardcodedAppTitle))
                    {
                        configuration.ServiceMgtTitle = CustomerRelatedConstants.HardcodedAppTitle;
                    }


                    var app = 1;
                    if (!isDemo)
                    {                        
                        // A configuration that hides remember-me also turns it off. Through the
                        // RememberMe getter, the call below then saves an empty password.
                        this.RememberMeVisible = !configuration.HideRememberMeAndDoNotSavePassword;
                        if (configuration.HideRememberMeAndDoNotSavePassword)
                        {
                            RememberMe = false;
                        }
                        // Saves the fetched configuration as JSON, which LoadSettingsAsync
                        // restores on the next start.
                        SaveCredentialsConsideringConfiguration(Password, RememberMe, false, configuration);
                        Telbera.MobileAction.Code.Application.Instance.AppInfo = new AppInfo
                        {
                            CloudServer = CloudUrl,
                            SystemId = SystemId,
                            UserName = Username,
                            VersionNumber = MobileActionVersion.VersionNumber,
                            PresentaionObjects = new List<string>()
                        };
                    }
                    else
                    {
                        var demoApp = new EnvironmentModel();
                        demoApp.Id = ToolDefault.DemoEnvironmentId;
                        demoApp.CustomerName = QuickAccess.Demo;
                        demoApp.SystemId = QuickAccess.Demo;
                        demoApp.UserName = QuickAccess.Demo;
                        var demoModel = new DemoModel();
                        // Demo mode builds its local demo app through DemoModel instead of saving
                        // credentials.
                        demoModel.CreateDemoApp();
                    }
                    if (app != 0)
                    {
                        try
                        {
                            PageLoadingText = Resources.ThemesLoadingText;
                            // The demo flag and the configuration go onto the shared Application
                            // before the theme request, so later code reads the new configuration.
                            MobileAction.Code.Application.Instance.IsDemo = isDemo;
                            MobileAction.Code.Application.Instance.Configuration = configuration;

                            // With no cached theme for this system id, version 0 and an empty name
                            // are sent to the cloud.
                            WelralinTheme theme = LocalLogic.GetTheme(SystemId);
                            var themeVersionNumber = theme?.ThemeVersionNumber ?? 0;

                            var themeName = theme?.ThemeName ?? string.Empty;
                            Cloud.Apps.IxlaLix.Client.Portable.Cloud.ThemeConfigs results = await CloudClient.Instance.GetEnvironmentTheme(new AppInfo
                            {
                                SystemId = SystemId,
                                ThemeVersionNumber = themeVersionNumber,
                                ThemeName = themeName
                            }, default(CancellationToken), true);

                            // On success with NeedUpdate, the new XML is cached locally. Otherwise
                            // the cached XML is used and copied into results so the settings saved
                            // below hold it. For example, a cached version 3 with no update keeps
                            // the local XML.
                            if (results?.IsSuccess == true)
                            {
                                MobileAction.Code.Application.Instance.CustomXMLDefinition = results.ThemeXMLDefinition;
                                if (results.NeedUpdate)
                                {
                                    MobileAction.Code.Application.Instance.CustomXMLDefinition = results.ThemeXMLDefinition;
                                    MobileAction.DataModels.LocalConfigs.LocalLogic.UpdateTheme(results.SystemId, results.ThemeXMLDefinition, results.ThemeName, results.ThemeVersionNumber);
                                }
                                else
                                {
                                    MobileAction.Code.Application.Instance.CustomXMLDefinition = theme?.ThemeXMLDefinition ?? string.Empty;
                                    results.ThemeXMLDefinition = theme?.ThemeXMLDefinition ?? string.Empty;
                                    results.ThemeName = theme?.ThemeName ?? string.Empty;
                                }
                                if (Xamarin.Forms.Application.Current != null)
                                {
                                    var root = string.Empty;
                                    // Same rule as in LoadSettingsAsync for finding the theme
                                    // root, except that empty XML here selects DefaultTheme and
                                    // stores an empty definition.
                                    if (!string.IsNullOrEmpty(MobileAction.Code.Application.Instance.CustomXMLDefinition))
                                    {
                                        var xElement = XDocument.Parse(MobileAction.Code.Application.Instance.CustomXMLDefinition).Root;
                                        if (xElement != null) root = xElement.Name.LocalName.ToString();
                                        if (root.Equals("DefaultTheme"))
                                        {
                                            MobileAction.Code.Application.Instance.Configuration.SelectedTheme = "DefaultTheme";
                                        }
                                        else
                                        {
                                            MobileAction.Code.Application.Instance.Configuration.SelectedTheme = root;
                                        }
                                    }
                                    else
                                    {
                                        MobileAction.Code.Application.Instance.Configuration.SelectedTheme = "DefaultTheme";
                                        MobileAction.Code.Application.Instance.CustomXMLDefinition = string.Empty;
                                    }
                                    ResourceDictionary res = AdjustThemes.AdjustTheme(MobileAction.Code.Application.Instance.CustomXMLDefinition, MobileAction.Code.Application.Instance.Configuration.SelectedTheme);
                                    res.Add(new Style(typeof(Label))
                                    {
                                        Setters =
                                        {
                                            new Setter
                                            {
                                                Property = Label.TextColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .LabelTextColor
                                            }
                                        }
                                    });
                                    res.Add(new Style(typeof(Picker))
                                    {
                                        Setters =
                                        {
                                            new Setter
                                            {
                                                Property = VisualElement.BackgroundColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxBackgroundColor
                                            },
                                            new Setter
                                            {
                                                Property = Picker.TextColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxTextColor
                                            }
                                        }
                                    });

                                    res.Add(new Style(typeof(DatePicker))
                                    {
                                        Setters =
                                        {
                                            new Setter
                                            {
                                                Property = VisualElement.BackgroundColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxBackgroundColor
                                            },
                                            new Setter
                                            {
                                                Property = DatePicker.TextColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxTextColor
                                            }
                                        }
                                    });

                                    res.Add(new Style(typeof(TimePicker))
                                    {
                                        Setters =
                                        {
                                            new Setter
                                            {
                                                Property = VisualElement.BackgroundColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxBackgroundColor
                                            },
                                            new Setter
                                            {
                                                Property = TimePicker.TextColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxTextColor
                                            }
                                        }
                                    });

                                    res.Add(new Style(typeof(Entry))
                                    {
                                        Setters =
                                        {
                                            new Setter
                                            {
                                                Property = VisualElement.BackgroundColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxBackgroundColor
                                            },
                                            new Setter
                                            {
                                                Property = Entry.TextColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxTextColor
                                            },
                                            new Setter
                                            {
                                                Property = Entry.PlaceholderColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .PlaceholderTextColor
                                            }
                                        }
                                    });
                                    res.Add(new Style(typeof(ExtendedSearchBar))
                                    {
                                        Setters =
                                        {
                                            new Setter
                                            {
                                                Property = VisualElement.BackgroundColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxBackgroundColor
                                            },
                                            new Setter
                                            {
                                                Property = SearchBar.TextColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxTextColor
                                            },
                                            new Setter
                                            {
                                                Property = SearchBar.PlaceholderColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .PlaceholderTextColor
                                            }
                                        }
                                    });
                                    res.Add(new Style(typeof(ExtendedEditor))
                                    {
                                        Setters =
                                        {
                                            new Setter
                                            {
                                                Property = VisualElement.BackgroundColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxBackgroundColor
                                            },
                                            new Setter
                                            {
                                                Property = Editor.TextColorProperty,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources
                                                    .TextBoxTextColor
                                            }
                                        }
                                    });
                                    res.Add(new Style(typeof(ThemeActivityIndicator))
                                    {
                                        Setters =
                                        {
                                            new Setter
                                            {
                                                Property = ActivityIndicator.ColorProperty ,
                                                Value = MobileAction.Code.Application.Instance.CurrentReources.TextBoxBackgroundColor
                                            },
                                        }
                                    });
                                    Xamarin.Forms.Application.Current.Resources = res;
                                    MobileAction.Code.Application.Instance.LoadLoginImage();
                                }
                                // The keys "ThemeXmlDefinition" and "ThemeName" match those
                                // LoadSettingsAsync reads on the next start.
                                var keyValues = new Dictionary<string, string>
                                {
                                    { "ThemeXmlDefinition",
                                      results.ThemeXMLDefinition },
                                    { nameof(results.ThemeName), results.ThemeName },
                                };

                                SettingsService.Instance.SaveSettings(keyValues);
                            }
                            else
                            {
                                // A failed theme download only shows an error. The code below
                                // still navigates to the main page with the configuration already
                                // set.
                                await page.DisplayError(Resources.Error, Resources.ThemeDownloadFail,
                                    results?.Message);
                            }
                            Functions.ChangeCommandCanExecute(LoginCommand);
                            // The password is dropped from memory after use unless remember-me is
                            // on.
                            if (!RememberMe)
                            {
                                Password = string.Empty;
                            }
                            var appTheme = new MasterDetailMainPage(this);
                            // The shared Application.Page is set before the push, so code run
                            // during navigation can find the new main page.
                            MobileAction.Code.Application.Instance.Page = appTheme;
                            await page.Navigation.PushAsync(appTheme);
                        }
                        catch (OperationCanceledException)
                        {
                            // A cancellation during the theme step only changes the status text,
                            // and no navigation happens.
                            PageLoadingText = string.Format(Resources.CancelLoading, Resources.ThemesLoadingText);
                        }
                    }
                    else
                    {
                        await page.DisplayError(Telbera.MobileAction.Code.Application.Instance.Title, Resources.InvlaidConfig, null);
                    }
                }
                else
                {
                    // On a failed login, the password is wiped and saved empty, Azure AD is signed
                    // out and demo mode is turned off.
                    Password = string.Empty;
                    if (AuthenticationType == AuthenticationType.AzureActiveDirectory)
                    {
                        await MsalAuthentication.Instance.SignOutAsync();

                    }
                    SaveCredentialsConsideringConfiguration(Password, RememberMe, false, null);
                    Telbera.MobileAction.Code.Application.Instance.IsDemo = false;
                }
            }
            else
            {
                // Offline outside demo mode, only the offline dialog is shown, and Login returns
                // true.
                result = true;
                if (result == true)
                {
                    await page.DisplayDialog(MobileAction.Code.Application.Instance.Title,
                        Resources.DeviceIsOffline);  
                }
                else
                {
                    result = AuthenticateOffline(userData);
                    if (result)
                    {
                        SessionManager.Instance.SessionId = Guid.NewGuid().ToString();
                        Telbera.MobileAction.Code.Application.Instance.IsDemo = false;
                        Functions.ChangeCommandCanExecute(LoginCommand);
                        if (!RememberMe)
                        {
                            Password = string.Empty;
                        }
                        var appTheme = new MasterDetailMainPage(this);
                        await page.Navigation.PushAsync(appTheme);
                    }
                    else
                    {
                        Password = string.Empty;
                        SaveCredentialsConsideringConfiguration(Password, RememberMe, false, null);
                        Telbera.MobileAction.Code.Application.Instance.IsDemo = false;
                        await page.DisplayDialog(Telbera.MobileAction.Code.Application.Instance.Title, Resources.OfflineLoginFail);
                    }
                }
            }
            this.IsLoading = false;
            return result;
        }
        public void ReassignLoginText()
        {
            this.Page.ReassignText();
        }

        /// <summary>
        /// Sets the shared connection info for this system id, then asks the cloud for the ADFS
        /// list and then for the SSO list. The first match decides the method and fills the private
        /// fields. With no match, the method is ServiceMgt. The AuthenticationType setter
        /// recomputes CanLogin only when the method actually changes.
        /// </summary>
        public async Task SetAuthenticationType(string systemId)
        {
            var connectionInfo = new ConnectionInfo(CloudUrl, systemId, "TEMP", "TEMP", false, DeviceId, ConnAction);
            // Authenticate later replaces this connection info with the credentials for the chosen
            // method.
            MobileAction.Code.CloudClient.Instance.ConnectionInfo = connectionInfo;
            string adfsValue = await MobileAction.Code.CloudClient.Instance.GetAdfs(systemId);
            // The ADFS list is caret-separated, and the id is matched after trimming and ignoring
            // case. For example, "S1^s2" matches the system id "S2".
            var adfsEnv = adfsValue.Split(new string[] { "^" }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(i => i.Trim().Equals(systemId, StringComparison.OrdinalIgnoreCase));
            if (adfsEnv != null)
            {
                // The generic ADFS value holds caret-separated fields in a fixed order: authority,
                // resource, client id, return URL, username and password. Missing trailing fields
                // become null, so four fields leave _usName and _psWord null, and SetCanLogin then
                // refuses login.
                var genericValue = await MobileAction.Code.CloudClient.Instance.GetAdfs(null);
                var valueChunks = genericValue.Split('^');
                _authorizeUri = valueChunks.Length > 0 ? valueChunks[0] : null;
                _resource = valueChunks.Length > 1 ? valueChunks[1] : null;
                _clientId = valueChunks.Length > 2 ? valueChunks[2] : null;
                _returnUrl = valueChunks.Length > 3 ? valueChunks[3] : null;
                _usName = valueChunks.Length > 4 ? valueChunks[4] : null;
                _psWord = valueChunks.Length > 5 ? valueChunks[5] : null;
                AuthenticationType = AuthenticationType.Adfs;
            }
            else
            {
                var value = await MobileAction.Code.CloudClient.Instance.GetSSOEnvironments(systemId);
                if (!string.IsNullOrWhiteSpace(value))
                {
                    // SSO entries are separated by '|' and their fields by '^'. An entry needs at
                    // least four fields and a first field equal to the system id, compared
                    // case-sensitively. The second field is AuthProperty JSON, and the third and
                    // fourth are the credentials.
                    var aadValues = value.Split('|').ToList();
                    foreach (string aad in aadValues)
                    {
                        var chunks = aad.Split('^');
                        if (chunks.Length >= 4 && chunks[0].Equals(systemId))
                        {
                            var authenticationProperty = JsonConvert.DeserializeObject<AuthProperty>(chunks[1]);
                            _clientId = authenticationProperty.ClientId;
                            // Scopes are split on commas without trimming, so "a, b" gives "a" and
                            // " b".
                            _scopes = authenticationProperty.Scopes.Split(',');
                            _authorizeUri = authenticationProperty.AuthorizeUrl;
                            _usName = chunks[2];
                            _psWord = chunks[3];
                            AuthenticationType = AuthenticationType.AzureActiveDirectory;
                            // The first matching entry wins, and the method returns before the
                            // ServiceMgt fallback.
                            return;

                        }
                    }
                }
                AuthenticationType = AuthenticationType.ServiceMgt;
            }
        }
        private static bool AuthenticateOffline(UserData userData)
        {
            SessionManager.Instance.ClearSession();
            var result = false;
            if (result)
            {
                var connectionInfo = userData.ToConnectionInfo();
                MobileAction.Code.CloudClient.Instance.ConnectionInfo = connectionInfo;
                MobileAction.Code.CloudClient.Instance.SessionManager = SessionManager.Instance;
            }
            return result;
        }
        /// <summary>
        /// Resets every static notification field. CurrentuserStatus becomes true and
        /// PushNotificationStatus becomes false, so any later navigation runs without a pending
        /// notification.
        /// </summary>
        public void ClearPushNotification()
        {
            PushNotificationActionService.PushNotificationPageName = string.Empty;
            PushNotificationActionService.PushNotificationAppName = string.Empty;
            PushNotificationActionService.PushNotificationMessage = string.Empty;
            PushNotificationActionService.TagNames = null;
            PushNotificationActionService.CurrentuserStatus = true;
            PushNotificationActionService.NotificationUser = string.Empty;
            PushNotificationActionService.CurrentUser = string.Empty;
            PushNotificationActionService.PushNotificationStatus = false;

        }
    }
}
