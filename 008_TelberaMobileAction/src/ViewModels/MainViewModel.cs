/*
 * Drives the master-detail main screen. It loads the apps for the signed-in environment, turns
 * them into menu entries, and opens an app's first page from a menu tap, a push notification or a
 * stored query string. GetItems fetches the environment configuration from the cloud, rewrites the
 * local environment, apps, documents and translations, applies header and menu settings, and
 * returns the visible apps. ViewMainPage and GetPageLoadResults read Items, call the page's
 * back-end code and merge the returned parameters with the caller's before opening a CustomPage.
 * Loading, logout and the cancel command share one CancellationTokenSource. Orientation changes
 * re-raise the layout properties that decide whether the menu, the content or both are shown.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.Common.Models;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Code.AppVersion;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Application = Telbera.MobileAction.Code.Application;
using CloudClient = Telbera.MobileAction.Code.CloudClient;

namespace Telbera.MobileAction.ViewModels
{
    /// <summary>
    /// The main view model.
    /// </summary>
    public class MainViewModel : RefreshableViewModel<MobileAction.DataModels.LocalEntity.AddoAppItem>
    {
        /// <summary>
        /// The is page loading.
        /// </summary>
        private bool _isPageLoading;

        /// <summary>
        /// The is loading.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// The page title.
        /// </summary>
        private string _pageTitle;

        /// <summary>
        /// The page loading text.
        /// </summary>
        private string _pageLoadingText;

        /// <summary>
        /// The enable cancel loading.
        /// </summary>
        private bool _enableCancelLoading;

        /// <summary>
        /// The is online.
        /// </summary>
        private bool _isOnline;

        /// <summary>
        /// The is footer visible.
        /// </summary>
        private bool _isFooterVisible;

        /// <summary>
        /// Gets or sets the header view model.
        /// </summary>
        /// <value>The header view model.</value>
        public HeaderViewModel HeaderViewModel { get; protected set; }

        /// <summary>
        ///    Is phone held in landsdcape.
        /// </summary>
        public bool IsLandscape => Page.IsLandscape();

        /// <summary>
        /// Is phone held in portrait.
        /// </summary>
        public bool IsPortrait => Page.IsPortrait();

        /// <summary>
        /// Gets or sets a value indicating whether [is page loading].
        /// </summary>
        /// <value><c>true</c> if [is page loading]; otherwise, <c>false</c>.</value>
        public bool IsPageLoading
        {
            get
            {
                return _isPageLoading;
            }

            // Forwards to IsLoading, so the dimmed content and its change notifications follow
            // this flag. No notification is raised for IsPageLoading itself.
            set
            {
                _isPageLoading = value;
                IsLoading = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="BaseViewModel"/> is loading.
        /// </summary>
        /// <value><c>true</c> if loading; otherwise, <c>false</c>.</value>
        public override bool IsLoading
        {
            get
            {
                return _isLoading;
            }

            set
            {
                // Notifies only on a real change. ContentOpacity is computed from this flag and
                // has no setter of its own, so its notification has to be raised here or bound
                // views keep the old opacity.
                if (_isLoading != value)
                {
                    _isLoading = value;
                    OnPropertyChanged("IsLoading");
                    OnPropertyChanged("ContentOpacity");
                }
            }
        }

        /// <summary>
        /// The landscape menu preference is read from the settings store on every get rather than
        /// cached in a field.
        /// </summary>
        public bool IsMenuVisibleValue
        {
            get
            {
                // The setting is stored as text under the key "IsMenuVisible", which
                // SaveMenuVisiblility writes as a literal. Renaming the IsMenuVisible property
                // would change this key and split reads from writes. A missing or empty setting
                // counts as visible.
                var result = SettingsService.LoadSettings(nameof(IsMenuVisible));

                if (string.IsNullOrEmpty(result))
                {
                    return true;
                }
                else
                {
                    return result.ToBool();
                }
            }

            set
            {
                // Compares against the stored value, so the setting is written and LocaleService
                // told only on a change. The saved text is bool.ToString(), "True" or "False".
                if (IsMenuVisibleValue != value)
                {
                    SaveMenuVisiblility(value.ToString());
                }
            }
        }

        /// <summary>
        /// Gets the content opacity.
        /// </summary>
        /// <value>The content opacity.</value>
        public double ContentOpacity
        {
            get
            {
                // Content is dimmed to 20 percent opacity while loading and is fully opaque
                // otherwise.
                return IsLoading ? 0.2 : 1;
            }
        }

        /// <summary>
        /// Gets a value indicating whether is the menu visible.
        /// </summary>
        public bool IsMenuVisible => (Page.IsLandscape() && IsMenuVisibleValue) || NavigationManager.Instance.IsRootLevel;

        /// <summary>
        /// Is the main content visible.
        /// </summary>
        public bool IsMainContentVisible => (Page.IsLandscape() && IsMenuVisibleValue) || !NavigationManager.Instance.IsRootLevel;

        /// <summary>
        /// Gets the grid column.
        /// </summary>
        public int GridColumn => IsMenuVisible && IsMainContentVisible ? 1 : 0;

        /// <summary>
        /// Gets the grid column span.
        /// </summary>
        public int GridColumnSpan => IsMenuVisible && IsMainContentVisible ? 1 : 2;

        /// <summary>
        /// Gets a value indicating whether the hamburger menu is visable.
        /// </summary>
        public bool IsHamburgMenuVisible => !IsMenuVisible;

        /// <summary>
        /// Gets or sets a value indicating whether settings should be hidden.
        /// </summary>
        public bool HideSettings { get; set; }

        /// <summary>
        /// Gets or sets the size of the menu font.
        /// </summary>
        public int MenuFontSize { get; set; }

        /// <summary>
        /// Gets or sets a the title of the current page.
        /// </summary>
        public string PageTitle
        {
            get
            {
                return _pageTitle;
            }

            set
            {
                if (_pageTitle != value)
                {
                    _pageTitle = value;
                    OnPropertyChanged("PageTitle");
                }
            }
        }

        /// <summary>
        /// Gets or sets a the text displayed while the page is loading.
        /// </summary>
        public string PageLoadingText
        {
            get
            {
                return _pageLoadingText;
            }

            set
            {
                if (_pageLoadingText != value)
                {
                    _pageLoadingText = value;
                    OnPropertyChanged("PageLoadingText");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether loading can be cancelled.
        /// </summary>
        public bool EnableCancelLoading
        {
            get
            {
                return _enableCancelLoading;
            }

            set
            {
                if (_enableCancelLoading != value)
                {
                    _enableCancelLoading = value;
                    OnPropertyChanged("EnableCancelLoading");
                }
            }
        }

        /// <summary>
        /// Gets or sets a the title of masterdetail page.
        /// </summary>
        public override string Title { get; set; }

        /// <summary>
        ///  Gets a the detail mainpage intial Title 
        /// </summary>
        public string InitialTitle { get; set; } = string.Empty;

        #region Help

        /// <summary>
        /// Gets the button help text.
        /// </summary>
        public override string Help
        {
            get
            {
                return Resources.HelpMain;
            }
        }
        #endregion

        /// <summary>
        /// Gets a value indicating whether is the details menu visible.
        /// </summary>
        public bool IsDetailsIconVisible => IsPortrait;

        public override bool IsOnline
        {
            get
            {
                // The getter detects changes itself. Each read polls DeviceService and, when the
                // state differs from the cached one, raises IsOnline, IsOffline and
                // IsOnlineOpacity. RefreshContentVisibility raising IsOnline makes bound views
                // read it again, which polls again.
                bool result = DeviceService.Instance.IsOnline;

                if (_isOnline != result)
                {
                    _isOnline = result;
                    OnPropertyChanged("IsOnline");
                    OnPropertyChanged("IsOffline");
                    OnPropertyChanged("IsOnlineOpacity");
                }

                return _isOnline;
            }
        }

        /// <summary>
        /// Gets or sets the login view model.
        /// </summary>
        /// <value>The login view model.</value>
        public LoginViewModel LoginViewModel { get; set; }

        /// <summary>
        /// Gets the footer contol visibility.
        /// </summary>
        public bool IsFooterVisible
        {
            get
            {
                return _isFooterVisible;
            }

            set
            {
                if (_isFooterVisible != value)
                {
                    _isFooterVisible = value;
                    OnPropertyChanged("IsFooterVisible");
                }
            }
        }
        /// <summary>
        /// ViewMainPage replaces this when a page is opened from a notification or a query string.
        /// The new AppBaseViewModel built there points back to it as its ParentAppBase.
        /// </summary>
        public AppBaseViewModel ParentAppBase { get; set; }
        /// <summary>
        /// Gets or sets the custom page viewmodel.
        /// </summary>
        /// <value>The custom page view model.</value>
        public CustomPageViewModel CustomPageView { get; protected set; }

        /// <summary>
        /// Gets or sets the calendar view command.
        /// </summary>
        /// <value>The calendar view command.</value>
        public ICommand CalendarViewCommand { get; set; }

        /// <summary>
        /// Gets or sets the appp command.
        /// </summary>
        /// <value>The appp command.</value>
        public ICommand AppCommand { get; set; }

        /// <summary>
        /// Gets or sets the app config command.
        /// </summary>
        /// <value>The app config command.</value>
        public ICommand AppConfigCommand { get; set; }

        /// <summary>
        /// Gets or sets the pending command.
        /// </summary>
        /// <value>The pending command.</value>
        public ICommand PendingCommand { get; set; }

        /// <summary>
        /// Gets or sets the settings command.
        /// </summary>
        /// <value>The settings command.</value>
        public ICommand SettingsCommand { get; set; }

        /// <summary>
        /// Gets or sets the logout command.
        /// </summary>
        /// <value>The logout command.</value>
        public ICommand LogoutCommand { get; set; }

        /// <summary>
        /// Gets or sets the company page command.
        /// </summary>
        /// <value>The company page command.</value>
        public ICommand TelberaCommand { get; set; }

        /// <summary>
        /// Gets or sets the about command.
        /// </summary>
        /// <value>The about command.</value>
        public ICommand AboutCommandNew { get; set; }

        /// <summary>
        /// Gets or sets the mainview command.
        /// </summary>
        /// <value>The home page command.</value>
        public ICommand HomePageCommand { get; set; }

        /// <summary>
        /// Gets or sets the cancel command.
        /// </summary>
        /// <value>The cancel command.</value>
        public ICommand CancelCommand { get; protected set; }

        /// <summary>
        /// Gets the cancel image.
        /// </summary>
        /// <value>The cancel image.</value>
        public ImageSource CancelImage
        {
            get
            {
                // The image is looked up by the resource's name, so it is found by the text
                // "CloudDisconnected".
                return ImageFunctions.GetImageSource(nameof(Resources.CloudDisconnected));
            }
        }

        /// <summary>
        /// Only the notification path of ViewMainPage writes to it, copying the matched app's id
        /// and main page title.
        /// </summary>
        public MenuListItem menuListItem = new MenuListItem();

        /// The cancellation token source for loading.
        private CancellationTokenSource cts = new CancellationTokenSource();

        /// <summary>
        /// HeaderViewModel is created before the SizeChanged handler is attached, because the
        /// handler calls its RefreshBackground. The handler also captures loginViewModel, so that
        /// instance gets a background refresh on every size change of this page.
        /// </summary>
        public MainViewModel(Views.MasterDetailMainPage page, LoginViewModel loginViewModel)
            : base(page)
        {
            // InitData overwrites this a moment later, so the first busy text shown is
            // EnvironmentConfigLadingText, not LoadingTheme.
            PageLoadingText = Resources.LoadingTheme;
            LoginViewModel = loginViewModel;
            HeaderViewModel = new HeaderViewModel(this);
            InitData();
            // Every size change, rotation included, re-raises the orientation properties.
            // IsLandscape and IsPortrait are computed from the page and raise nothing themselves.
            // The handler then redraws the header and login backgrounds for the new shape.
            page.MainGridView.SizeChanged += (s, e) =>
            {
                OnPropertyChanged("IsLandscape");
                OnPropertyChanged("IsPortrait");
                OnPropertyChanged("IsDetailsIconVisible");
                RefreshContentVisibility();
                HeaderViewModel.RefreshBackground();
                loginViewModel.RefreshBackground();
            };

            SettingsCommand = new Command(() =>
            {
                NavigationManager.Instance.OpenPage(new SettingsPage(Page), true);
            });

            LogoutCommand = new Command(async () =>
            {
                await Logout();
            });

            TelberaCommand = new Command(() =>
            {
                NavigationManager.Instance.OpenPage(new TelberaPage(Page), true);
            });

            AboutCommandNew = new Command(() =>
            {
                NavigationManager.Instance.OpenPage(new AboutPage(Page), true);
            });

            HomePageCommand = new Command(() =>
            {
                NavigationManager.Instance.GotoFirstPage(false);
            });

            // Cancels whichever operation last took a token from cts; see Cancel.
            CancelCommand = new Command(() =>
            {
                Cancel();
            });

            new SettingsViewModel(page);
            // Records the cloud connection info under the label "Main Page", with no exception,
            // each time a main view model is built.
            CrashesService.TrackInfo(null, CloudClient.Instance.ConnectionInfo.ToDictionary(), null, "Main Page");
        }

        /// <summary>
        /// Logout this instance.
        /// </summary>
        public async Task Logout()
        {
            // The cancel option is hidden before the busy text appears, so the user cannot cancel
            // a logout.
            EnableCancelLoading = false;
            IsLoading = true;
            PageLoadingText = Resources.LogoutSession;
            // A fresh source is created here, so an earlier Cancel does not leave this token
            // already cancelled.
            cts = new CancellationTokenSource();
            CancellationToken ct = cts.Token;
            // The local sign-in flag and the push notification state are cleared before the cloud
            // call. They stay cleared even when that call throws and the user remains on this
            // page.
            Config.loginStatus = false;
            PushNotificationActionService.PushNotificationStatus = false;
            PushNotificationActionService.PushNotificationPageName = string.Empty;
            PushNotificationActionService.PushNotificationAppName = string.Empty;
            PushNotificationActionService.NotificationUser = string.Empty;
            PushNotificationActionService.TagNames = null;
            PushNotificationActionService.CurrentUser = string.Empty;
            try
            {
                // Tokens and the session are cleared only after the cloud logout returns. If the
                // call throws, the catch blocks leave them in place.
                await CloudClient.Instance.GetLogOutInfo();
                LoginViewModel.ClearAadToken();
                LoginViewModel.ClearAdfsToken();
                SessionManager.Instance.ClearSession();
                IsLoading = false;
                EnableCancelLoading = false;
                // Trims the stack around the first LoginPage. IndexOf on a null match returns -1,
                // which makes index 0, so the stack is trimmed only when a LoginPage exists.
                // Example: [LoginPage, A, B, C] gives index 1; A and then B are removed, leaving
                // [LoginPage, C]. Every branch then replaces MainPage with a new NavigationPage
                // around a fresh LoginPage.
                if (Page.Navigation.NavigationStack.Count > 0)
                {
                    int index = Page.Navigation.NavigationStack.IndexOf(Page.Navigation.NavigationStack.FirstOrDefault(c => c.GetType().Equals(typeof(LoginPage)))) + 1;

                    if (index > 0)
                    {
                        // index stays fixed while the stack shrinks, so each pass removes the page
                        // right after the LoginPage until only the top page follows it.
                        while (index != Page.Navigation.NavigationStack.Count - 1)
                        {
                            var page = Page.Navigation.NavigationStack[index];
                            Page.Navigation.RemovePage(page);
                        }

                        App.Current.MainPage = new NavigationPage(new LoginPage(string.Empty, null, true));
                    }
                    else
                    {
                        App.Current.MainPage = new NavigationPage(new LoginPage(string.Empty, null, true));
                    }
                }
                else
                {
                    App.Current.MainPage = new NavigationPage(new LoginPage(string.Empty, null, true));
                }                    
            }
            catch (OperationCanceledException)
            {
                // A cancelled logout only hides the busy state and reports nothing.
                IsLoading = false;
                EnableCancelLoading = false;
            }
            catch (Exception ex)
            {
                // Other failures are reported under "Logout". The user stays on the current page,
                // with the local login flag already false.
                IsLoading = false;
                EnableCancelLoading = false;
                CrashesService.TrackInfo(ex, null, null, "Logout");
            }
        }

        /// <summary>
        /// Serviceses the mode logout.
        /// </summary>
        public async void ServiceModeLogout()
        {
            // The flag is set before Logout runs, so it is already on while Logout calls the
            // cloud. This method is async void, so callers cannot await it, and Logout's own catch
            // blocks handle its failures.
            CloudClient.Instance.IsServiceModeOn = true;
            await Logout();
        }

        /// <summary>
        /// Inits the data.
        /// </summary>
        private void InitData()
        {
            // Copies Title as it is at construction. Later assignments to Title, such as the one
            // in ViewMainPage, do not update PageTitle.
            PageTitle = Title;
            PageLoadingText = Resources.EnvironmentConfigLadingText;
        }

        /// <summary>
        /// Gets tasks to get bus object list.
        /// </summary>
        /// <returns>Task.</returns>
        public override async Task<List<MobileAction.DataModels.LocalEntity.AddoAppItem>> GetItems()
        {
            // Starts empty, so a failure before the list is filled returns an empty or partly
            // filled list after the alert.
            List<MobileAction.DataModels.LocalEntity.AddoAppItem> result = new List<MobileAction.DataModels.LocalEntity.AddoAppItem>();
            try
            {
                // Outside demo mode, the stored apps and their versions are sent with the
                // environment request, and the response rewrites the local store before the list
                // is read back.
                if (!Application.Instance.IsDemo)
                {
                    List<MobileAction.DataModels.LocalEntity.AddoAppItem> apps = LocalLogic.GetApplications(LocalLogic.GetEnvironment());
                    AppInfo appInfo = Application.Instance.AppInfo;

                    // AppVersions is rebuilt only when apps are stored; with none, AppInfo keeps
                    // whatever list it held. Every entry is sent as Active, and a missing
                    // AllowPageAccessOnly is sent as false.
                    if (apps?.Count > 0)
                    {
                        appInfo.AppVersions = apps.Select(e => new AppVersionInfo()
                        {
                            ApplicationId = e.AppGuidId,
                            AppVersion = e.AppVersion,
                            Status = ApplicationStatus.Active,
                            AllowPageAccessOnly = e.AllowPageAccessOnly.GetValueOrDefault()
                        }).ToList() ?? new List<AppVersionInfo>();
                    }

                    EnvironmentConfigs environmentConfigs = new EnvironmentConfigs();

                    try
                    {
                        // Shows the cancel option while the environment request runs.
                        // CancelCommand cancels the token passed in here.
                        EnableCancelLoading = true;
                        // Cancelling sets environmentConfigs to null, so the block below does not
                        // run and the stored environment, apps and documents are kept.
                        environmentConfigs = await CloudClient.Instance.GetEnvironmentInfo(appInfo, cts.Token);
                    }
                    catch (OperationCanceledException)
                    {
                        // The busy text becomes the cancel message for the environment step. The
                        // cancel option is hidden because no later call in this method takes the
                        // token.
                        environmentConfigs = null;
                        PageLoadingText = string.Format(Resources.CancelLoading, Resources.EnvironmentConfigLadingText);
                        EnableCancelLoading = false;
                    }

                    if (environmentConfigs != null)
                    {
                        // Presentation objects are taken from the response even when the returned
                        // environment has an empty Id.
                        Application.Instance.AppInfo.PresentaionObjects = environmentConfigs.PresentaionObjects;
                        EnvironmentModel userEvironment = LocalLogic.UpdateEnvironmentInfo(environmentConfigs);

                        // Apps are updated only for an environment with a non-empty Id; with
                        // Guid.Empty the stored apps are left as they were.
                        if (userEvironment.Id != Guid.Empty)
                        {
                            LocalLogic.UpdateApplications(userEvironment, environmentConfigs);
                        }

                        Application.Instance.UserEnvironment = userEvironment ?? new EnvironmentModel();
                        // Stored documents are always dropped and then refilled from the response.
                        // In service mode, or when the response has none, the device ends with no
                        // documents.
                        LocalLogic.DeleteDocs();

                        if (environmentConfigs.UserDocuments?.Count > 0 && !userEvironment.IsServiceMode)
                        {
                            LocalLogic.AddUserDocs(environmentConfigs.UserDocuments);
                        }                        

                        // Translations are checked only when AppVersion.IsRevisionHigherVersion
                        // accepts the cloud version against 2.9. For other cloud versions the
                        // stored texts are left as they are.
                        if (AppVersion.IsRevisionHigherVersion(AppVersion.GetVersionInfo(environmentConfigs.CloudVersion), new VersionInfo() { Major = 2, Feature = 9 })) ////Dev51780
                        {
                            // The chosen culture comes from the settings store, with "en-US" when
                            // none is saved.
                            var localeName = SettingsService.LoadSettings("CurrentCulture");

                            if (string.IsNullOrEmpty(localeName))
                            {
                                localeName = "en-US";
                            }

                            // With no stored language record, version becomes 0 and the code
                            // "en-US". Example: stored 3 and server 4 fetches again. Stored 4,
                            // server 4 and culture "en-US" unchanged skips. Culture "de-DE"
                            // against a stored "en-US" fetches again.
                            EnvironmentModel model = LocalLogic.GetLanguageSettings(environmentConfigs.SystemId);
                            long version = model?.LanguageVersion ?? 0;
                            string modelLocaleName = model?.LanguageCode ?? "en-US";

                            // Translations are downloaded again when the server version is newer,
                            // when the chosen culture is different from the stored one, or when
                            // the server reports version 0. A 0 means they are fetched on every
                            // load. The version is stored with the texts, so that a load running
                            // alongside does not take texts still on their way as stored.
                            if (version < environmentConfigs.LanguageVersion || localeName != modelLocaleName || environmentConfigs.LanguageVersion == 0)
                            {
                                // Texts are fetched for the chosen culture. The language version
                                // is written next, and the texts are stored under the Id of the
                                // record it returns, which ties them to that language record.
                                var items = await CloudClient.Instance.GetTranslateTexts(new LanguageConfig { LanguageCode = localeName });
                                EnvironmentModel languageModel = LocalLogic.UpdateLanguageVersion(environmentConfigs.SystemId, localeName, environmentConfigs.LanguageVersion);
                                LocalLogic.UpdateTranslationTexts(items, languageModel.Id);
                                languageModel = null;
                            }
                        }

                        // The IFS version on the connection changes only when the uplink reports
                        // one; otherwise the earlier value stays.
                        if(!string.IsNullOrEmpty(environmentConfigs?.UplinkInfo?.IFSVersion))
                        {
                            CloudClient.Instance.ConnectionInfo.IFSVersion = environmentConfigs.UplinkInfo.IFSVersion.ToEnum(ADDOIFSVersion.IFSCloud);
                        }                        
                    }

                    // Falls back to Resources.MobileAction only when MainTitle is exactly empty
                    // and the default theme is selected. After a cancelled load environmentConfigs
                    // is null, and null is not equal to string.Empty, so a null title goes to
                    // GetTranslatedText.
                    var tile = environmentConfigs?.MainTitle == string.Empty && Application.Instance.Configuration.SelectedTheme == "DefaultTheme" ? Resources.MobileAction : environmentConfigs?.MainTitle;                                                
                    HeaderViewModel.AppTitle = QuickAccess.GetTranslatedText(tile);
                    // These settings take defaults when the load was cancelled: settings shown,
                    // landscape menu shown, menu font size 10, and the glyphicons font for page
                    // titles.
                    HideSettings = environmentConfigs?.HideSettings ?? false;
                    // Goes through the IsMenuVisibleValue setter, so a server value that differs
                    // from the stored one is saved and passed to LocaleService.
                    IsMenuVisibleValue = environmentConfigs?.LandscapeModeMenuVisible ?? true;
                    MenuFontSize = environmentConfigs?.MenuFontSize ?? 10;
                    HeaderViewModel.PageTitleFont = !string.IsNullOrWhiteSpace(environmentConfigs?.FontName) ? environmentConfigs.FontName : "glyphicons-halflings-regular.ttf#glyphicons-halflings-regular";
                    HeaderViewModel.RefreshBackground();
                }

                // Demo mode reads the apps for a fixed environment whose customer, system and user
                // are all QuickAccess.Demo. It returns them without the HideApp filter.
                if (Application.Instance.IsDemo)
                {
                    var env = new EnvironmentModel() { Id = ToolDefault.DemoEnvironmentId, CustomerName = QuickAccess.Demo, SystemId = QuickAccess.Demo, UserName = QuickAccess.Demo };
                    result = LocalLogic.GetApplications(env);
                }
                else
                {
                    // Reads back the apps for UserEnvironment, which the block above replaced when
                    // the environment request succeeded. After a cancel, the environment from
                    // before this call is used.
                    var items = LocalLogic.GetApplications(Application.Instance.UserEnvironment);

                    //dev92682 - environment level web component showing in MA3
                    foreach (var item in items)
                    {
                        // Apps marked hidden are left out of the menu, and a missing flag counts
                        // as shown. The app keeps its stored name, by which a notification and
                        // the next page find it; the menu shows its translation.
                        bool? hideApp = item.HideApp;
                        if (!hideApp.GetValueOrDefault())
                        {
                            result.Add(item);
                        }
                    }
                }

                // Wraps result in a task that runs on the current synchronization context, so the
                // method resumes only after that context has run it. If no context is current,
                // FromCurrentSynchronizationContext throws InvalidOperationException and the catch
                // below reports it.
                result = await Task.Factory.StartNew(() => { return result; }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
            }
            catch (Exception ex)
            {
                // Errors are tracked under MainViewModel and GetItems and shown as the front page
                // error alert. The list is still returned.
                CrashesService.TrackInfo(ex, null, null, null, "MainViewModel", "GetItems", true);
                await Page.DisplayAlert(Resources.Error, Resources.FrontPageError, Resources.Cancel);
            }

            return result;
        }

        public override void RefreshItems()
        {
            // Clearing ParentId brings the menu back to top-level apps. ViewMainPage sets it when
            // a parent app is opened.
            Page.ParentId = null;

            // Notification targets are cleared unless a notification is pending and
            // CurrentuserStatus is true. Only then do the page name, app name and tags survive the
            // refresh for ViewMainPage to use.
            if (PushNotificationActionService.PushNotificationStatus && !PushNotificationActionService.CurrentuserStatus)
            {
                PushNotificationActionService.PushNotificationPageName = string.Empty;
                PushNotificationActionService.PushNotificationAppName = string.Empty;
                PushNotificationActionService.TagNames = null;
            }
            else if (!PushNotificationActionService.PushNotificationStatus)
            {
                PushNotificationActionService.PushNotificationPageName = string.Empty;
                PushNotificationActionService.PushNotificationAppName = string.Empty;
                PushNotificationActionService.TagNames = null;
            }

            base.RefreshItems();
        }
        /// <summary>
        /// Called when [size changed] to refresh which content is displayed in landscape mode.
        /// </summary>
        public void RefreshContentVisibility()
        {
            // Raises every layout property derived from orientation and IsMenuVisibleValue.
            // Example: landscape with the menu value on shows menu and content, column 1, span 1.
            // Portrait at the root level shows only the menu, column 0, span 2. Portrait deeper
            // shows only the content, column 0, span 2, with the hamburger visible.
            OnPropertyChanged("GridColumn");
            OnPropertyChanged("GridColumnSpan");
            OnPropertyChanged("IsMenuVisible");
            OnPropertyChanged("IsMainContentVisible");
            OnPropertyChanged("IsOnline");
            OnPropertyChanged("IsOffline");
            OnPropertyChanged("IsOnlineOpacity");
            OnPropertyChanged("IsHamburgMenuVisible");
        }


        /// <summary>
        /// Replaces cts, so a Cancel made before this call no longer affects later loading.
        /// GetItems then takes its token from this new source.
        /// </summary>
        public List<MenuListItem> GetCustomApps(long? parentId = null)
        {
            cts = new CancellationTokenSource();
            CancellationToken token = cts.Token;

            try
            {
                // Sets the busy text, then turns the Items entries whose ParentId equals parentId
                // into menu entries; the default null selects top-level apps. Items must be set,
                // since only cancellation is caught.
                PageLoadingText = Resources.LoadingApplication;
                token.ThrowIfCancellationRequested();
                return Items.Where(i => i.ParentId == parentId).Select(app =>
                {
                    // Each entry keeps the stored AddoAppName as StyleIdText while Text shows its
                    // translation. Its command opens the app through ViewMainPage. Demo apps use
                    // font size 14, others their MainPageFontSize.
                    return new MenuListItem()
                    {
                        Text = QuickAccess.GetTranslatedText(app.AddoAppName),
                        Command = new Command(() =>
                       {
                           ViewMainPage(app);
                       }),
                        Source = ImageFunctions.GetImageSource(nameof(Resources.Icon3)),
                        FontSize = Application.Instance.IsDemo ? 14 : app.MainPageFontSize,
                        StyleIdText = app.AddoAppName,
                        MainPageTitle = QuickAccess.GetTranslatedText(app.AddoAppMainPageTitle),
                        AppId = app.AddoAppId,
                        MainPageTitleAlignment = app.PageTitleAlignment
                    };
                }).ToList();
            }
            catch (OperationCanceledException)
            {
                // On cancellation the busy text becomes the cancel message and an empty menu is
                // returned.
                PageLoadingText = string.Format(Resources.CancelLoading, Resources.LoadingApplication);
                EnableCancelLoading = false;
            }

            return new List<MenuListItem>();
        }
        /// <summary>
        /// Opens an app or a page, choosing one path in this order. An invalid notification user
        /// gets an error. A pending notification is handled and the method returns, opening a page
        /// only when app is null and a page name is set. A page name equal to UserStatus.Valid gets
        /// access denied. Otherwise a stored query string is handled if present, else the tapped
        /// app opens. callingFromDetailMainPage with no stored query string returns without opening
        /// anything.
        /// </summary>
        public void ViewMainPage(MobileAction.DataModels.LocalEntity.AddoAppItem app, bool callingFromDetailMainPage = false)
        {
            // Filled only on the notification path, where it supplies the header alignment and the
            // page lookup.
            MobileAction.DataModels.LocalEntity.AddoAppItem pushNotificationAppItem = new MobileAction.DataModels.LocalEntity.AddoAppItem();
            EnableCancelLoading = false;
            try
            {
                // The user check comes first, so an invalid user gets an error even for a plain
                // menu tap. CurrentuserStatus is set to false, which lets RefreshItems clear the
                // pending targets.
                if (PushNotificationActionService.NotificationUser == PushNotificationActionService.UserStatus.Invalid.ToString())
                {
                    Page.DisplayDialog(Resources.Error, Resources.NothingFound, Resources.OK, Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Error);
                    PushNotificationActionService.CurrentuserStatus = false;
                    return;
                }

                if (PushNotificationActionService.PushNotificationStatus)
                {
                    // A notification opens a page only when no app was tapped and a page name is
                    // set. In every other case with a notification pending, the method returns at
                    // the end of this block without opening anything.
                    if (app == null && PushNotificationActionService.PushNotificationPageName != "")
                    {
                        if (Items == null)
                        {
                            Page.DisplayDialog(Resources.Error, Resources.ApplicationNotAvailable, Resources.OK, Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Error);
                            PushNotificationActionService.CurrentuserStatus = false;
                            return;
                        }

                        // The notification's trimmed app name is matched against stored names
                        // exactly and case-sensitively; the first match wins.
                        var result = Items.Where(s => s.AddoAppName == PushNotificationActionService.PushNotificationAppName.Trim()).FirstOrDefault();
                        if (result == null)
                        {
                            Page.DisplayDialog(Resources.Error, Resources.ApplicationNotAvailable, Resources.OK, Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Error);
                            PushNotificationActionService.CurrentuserStatus = false;
                            return;
                        }

                        // The matched app is copied field by field. Its alignment sets the header
                        // before the page lookup.
                        pushNotificationAppItem.AddoAppName = PushNotificationActionService.PushNotificationAppName.Trim();
                        pushNotificationAppItem.AddoAppId = result.AddoAppId;
                        pushNotificationAppItem.AddoAppMainPageTitle = result.AddoAppMainPageTitle;
                        pushNotificationAppItem.AppGuidId = result.AppGuidId;
                        pushNotificationAppItem.AddoAppSort = result.AddoAppSort;
                        pushNotificationAppItem.AppVersion = result.AppVersion;
                        pushNotificationAppItem.EnvironmentId = result.EnvironmentId;
                        pushNotificationAppItem.ParentId = result.ParentId;
                        pushNotificationAppItem.Pages = result.Pages;
                        menuListItem.AppId = result.AddoAppId;
                        menuListItem.MainPageTitle = result.AddoAppMainPageTitle;
                        pushNotificationAppItem.PageTitleAlignment = result.PageTitleAlignment;
                        HeaderViewModel.PageTitleAlignment = SetpageTitleAlignment(pushNotificationAppItem.PageTitleAlignment);
                        EnableCancelLoading = false;
                        // The page is looked up by its trimmed name in the copied app. A missing
                        // page ends with an error and CurrentuserStatus set to false.
                        var page = LocalLogic.GetPage(pushNotificationAppItem, PushNotificationActionService.PushNotificationPageName.Trim());
                        if (page == null)
                        {
                            Page.DisplayDialog(Resources.Error, Resources.ApplicationPageNotAvailable, Resources.OK, Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Error);
                            PushNotificationActionService.CurrentuserStatus = false;
                            return;
                        }

                        NextPage nextPage = new NextPage(PushNotificationActionService.PushNotificationAppName.Trim(), PushNotificationActionService.PushNotificationPageName.Trim(), PushNotificationActionService.PushNotificationAppName.Trim(), true);
                        // ParentAppBase is replaced here, so the page opened below sees this
                        // notification's app as its parent.
                        ParentAppBase = new AppBaseViewModel() { AppItem = page.AddoAppItem, Page = Page };


                        List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter> pushNotificationParameter = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>() { };
                        ///The push notification payload
                        NotificationDetails payloadObject = JsonConvert.DeserializeObject<NotificationDetails>(PushNotificationActionService.PushNotificationMessage);
                        // Only the first notification in the payload is read, and each of its page
                        // parameters must be a JSON object whose properties become name and value
                        // pairs. Example: {"OrderNo":"42"} gives FieldName OrderNo and FieldValue
                        // 42. Invalid JSON or an empty Notification list throws into the outer
                        // catch.
                        object[] arrayPayload = payloadObject.Notification[0].PageParameters.ToArray();
                        foreach (var item in arrayPayload)
                        {
                            dynamic json = JToken.Parse(item.ToString());

                            foreach (var jo in json)
                            {
                                Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter actionParameter = new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter();
                                string key = (string)jo.Name;
                                // A nested object or array as a value cannot be cast to string and
                                // throws into the outer catch.
                                string value = (string)jo.Value;
                                actionParameter.FieldName = key.ToString();
                                actionParameter.FieldValue = value.ToString();
                                pushNotificationParameter.Add(actionParameter);
                            }
                        }

                        List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionReturnResult> actionResult = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionReturnResult>() { };
                        ActionRequest actionRequest = new ActionRequest();

                        // The page is forced to the CustomPage type before use, whatever type it
                        // was stored with.
                        nextPage.Page.AddoPageType = PageType.CustomPage;
                        MobileAction.DataModels.LocalEntity.AddoPageItem currentPage = nextPage.Page;

                        if (!string.IsNullOrEmpty(currentPage.BackEndCode))
                        {
                            actionRequest.IsPageCode = true;
                            actionRequest.ActionCode = currentPage.BackEndCode;
                            actionRequest.Parameters = pushNotificationParameter;
                            actionRequest.HttpMethod = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.HttpPost.Get.ToString();
                            actionRequest.DbOption = currentPage.DbOption;
                            actionRequest.MediaFields = QuickAccess.GetMediaNames(currentPage.Rows);
                            // Task.Run followed by reading Result blocks the calling thread until
                            // the back end answers. A failure surfaces as an AggregateException
                            // and lands in the outer catch with the front page error.
                            var actionResponse = Task.Run<ActionResponse>(async () => await CloudClient.Instance.GetActionResponse(actionRequest));
                            if (actionResponse.Result.IsSuccess)
                            {
                                // A successful call with no result rows stops here with a no
                                // records message, and no page opens.
                                if (actionResponse.Result.Results.Count == 0)
                                {
                                    Page.DisplayDialog(Resources.Error, Resources.NoRecordsAvailable, Resources.OK, Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Error);
                                    PushNotificationActionService.CurrentuserStatus = false;
                                    return;
                                }
                                if (actionResponse.Result.IsSuccess)
                                {
                                    // NoCloudError receives the page and false. When it returns
                                    // false, nothing is merged, and the page opens with
                                    // ParentAppBase.Parameters as they stand or an empty list.
                                    if (QuickAccess.NoCloudError(Page, actionResponse.Result, false))
                                    {
                                        actionResult = actionResponse.Result.Results;
                                        if (actionResult.Count() > 0)
                                        {
                                            ParentAppBase.Parameters = actionResult.Count > 0 ? actionResult[0].ActionParameters : new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();
                                        }
                                        else
                                        {
                                            ParentAppBase.Parameters = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();
                                        }

                                        // Notification values replace any returned parameter of
                                        // the same name, ignoring case.
                                        if (actionRequest.Parameters.Count() > 0)
                                        {
                                            // Example: returned [Id=7, status=open] and
                                            // notification [Status=closed] end as [Id=7,
                                            // Status=closed]. FindAll makes a separate list, so
                                            // removing from Parameters while looping over that
                                            // list is allowed. The replaced entry is removed and
                                            // the new one appended.
                                            foreach (var para in actionRequest.Parameters)
                                            {
                                                if (!ParentAppBase.Parameters.Any(e => e.FieldName.Equals(para.FieldName, StringComparison.OrdinalIgnoreCase)))
                                                {
                                                    ParentAppBase.Parameters.Add(para);
                                                }
                                                else
                                                {
                                                    foreach (var param in ParentAppBase.Parameters.FindAll(e => e.FieldName.Equals(para.FieldName, StringComparison.OrdinalIgnoreCase)))
                                                    {
                                                        ParentAppBase.Parameters.Remove(param);
                                                    }

                                                    ParentAppBase.Parameters.Add(para);
                                                }
                                            }
                                        }
                                    }
                                }



                            }
                        }

                        // If the back-end call fails, or the page has no back-end code, the page
                        // still opens with the notification parameters.
                        AppBaseViewModel appBase = new AppBaseViewModel
                        {
                            AppItem = nextPage.App ?? ParentAppBase.AppItem,
                            PageItem = nextPage.Page,
                            Page = ParentAppBase.Page,
                            ParentAppBase = ParentAppBase,
                            Results = actionResult ?? new List<ActionReturnResult>(),
                            Parameters = ParentAppBase.Parameters ?? new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>(),
                            PreviousParameters = pushNotificationParameter ?? new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>()
                        };

                        // The detail page reuses CustomPageView and is opened through
                        // NavigationManager with true. Results falls back to an empty list when no
                        // back-end rows were taken.
                        CustomPage detailPage = new CustomPage(Page, appBase, false, CustomPageView);
                        NavigationManager.Instance.OpenPage(detailPage, true);
                    }

                    return;
                }
                else if (PushNotificationActionService.PushNotificationPageName == PushNotificationActionService.UserStatus.Valid.ToString())
                {
                    // Reached when no notification is pending but the stored page name equals
                    // UserStatus.Valid. The user gets access denied and nothing opens.
                    Page.DisplayDialog(Resources.Error, Resources.AccessDenied, Resources.OK, Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Error);
                    PushNotificationActionService.CurrentuserStatus = false;
                    return;
                }
                else if (!callingFromDetailMainPage && app != null)
                {
                    // Sets the header alignment early for a menu tap. The app path below sets it
                    // again from the same value.
                    HeaderViewModel.PageTitleAlignment = SetpageTitleAlignment(app.PageTitleAlignment);
                    EnableCancelLoading = false;
                }

                // A stored query string takes priority over the tapped app. Calling setData("")
                // after handling it, or after a failed lookup, keeps it from being handled twice.
                Globals globals = Globals.getInstance();
                var data = globals.getData();
                if (string.IsNullOrEmpty(data) & callingFromDetailMainPage)  //dev72412 - Query String concerns for Application and Application Item
                {
                    return;
                }

                if (!string.IsNullOrEmpty(data))
                {
                    List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionReturnResult> result2 = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionReturnResult>() { };
                    ActionRequest actionResult = new ActionRequest();
                    // The text after the last '/' is split on '&'. Example:
                    // ".../app=Sales&page=Orders&id=5&name=A%20B" gives app Sales, page Orders,
                    // and parameters id=5 and name=A B. The first column containing "app" and the
                    // first containing "page" are taken, so those two must lead. A missing app
                    // column throws into the outer catch.
                    var parts = data.Split("/").LastOrDefault(); ;
                    var columns = parts.Split("&").ToList();
                    var appName = columns.Where(x => x.Contains("app")).FirstOrDefault().Replace("app=", "");
                    MobileAction.DataModels.LocalEntity.AddoAppItem queryStringapp = new MobileAction.DataModels.LocalEntity.AddoAppItem();
                    // Exact, case-sensitive match on the stored app name. No match shows an alert,
                    // clears the stored string and stops.
                    var result = Items.Where(s => s.AddoAppName == appName).FirstOrDefault();
                    if (result == null || string.IsNullOrEmpty(parts))
                    {
                        Page.DisplayAlert(Resources.Error, Resources.ApplicationNotAvailable, Resources.OK);
                        globals.setData("");
                        return;
                    }

                    var pageName = columns.Where(x => x.Contains("page")).FirstOrDefault().Replace("page=", "");
                    queryStringapp.AddoAppName = appName;
                    queryStringapp.AddoAppId = result.AddoAppId;
                    queryStringapp.AddoAppMainPageTitle = result.AddoAppMainPageTitle;
                    queryStringapp.AppGuidId = result.AppGuidId;
                    queryStringapp.AddoAppSort = result.AddoAppSort;
                    queryStringapp.AppVersion = result.AppVersion;
                    queryStringapp.EnvironmentId = result.EnvironmentId;
                    queryStringapp.ParentId = result.ParentId;
                    queryStringapp.Pages = result.Pages;
                    queryStringapp.PageTitleAlignment = result.PageTitleAlignment;
                    HeaderViewModel.PageTitleAlignment = SetpageTitleAlignment(queryStringapp.PageTitleAlignment);
                    EnableCancelLoading = false;
                    // The page is looked up in the stored app found above. queryStringapp supplies
                    // only the header alignment.
                    var page = LocalLogic.GetPage(result, pageName);
                    if (page == null)
                    {
                        Page.DisplayAlert(Resources.Error, Resources.ApplicationPageNotAvailable, Resources.OK);
                        globals.setData("");
                        return;
                    }

                    NextPage nextPage = new NextPage(appName, pageName, appName, true);
                    ParentAppBase = new AppBaseViewModel();
                    ParentAppBase.AppItem = page.AddoAppItem;
                    ParentAppBase.Page = Page;

                    List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter> list = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>() { };

                    // Columns from the third on become parameters, with values URL-decoded. Only
                    // the text between the first and second '=' is kept as the value, so an
                    // encoded "%3D" inside a value survives.
                    if (columns.Count > 2)
                    {
                        for (int i = 2; i < columns.Count; i++)
                        {
                            Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter actionParameter = new Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter();
                            var colData = columns[i].Split("=");
                            actionParameter.FieldName = colData[0];
                            actionParameter.FieldValue = HttpUtility.UrlDecode(colData[1]);
                            list.Add(actionParameter);
                            ParentAppBase.Parameters.AddRange(list);
                        }
                    }

                    nextPage.Page.AddoPageType = PageType.CustomPage;
                    MobileAction.DataModels.LocalEntity.AddoPageItem currentPage = nextPage.Page;

                    // Same back-end call and merge as the notification path, with differences. A
                    // successful call with no rows still opens the page. A failed call keeps the
                    // parameters added above in ParentAppBase.
                    if (!string.IsNullOrEmpty(currentPage.BackEndCode))
                    {
                        actionResult.IsPageCode = true;
                        actionResult.ActionCode = currentPage.BackEndCode;
                        actionResult.Parameters = list;
                        actionResult.HttpMethod = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.HttpPost.Get.ToString();
                        actionResult.DbOption = currentPage.DbOption;
                        actionResult.MediaFields = QuickAccess.GetMediaNames(currentPage.Rows);
                        // Blocks like the notification path. The merge below lets query values
                        // override returned parameters of the same name, ignoring case.
                        Task<ActionResponse> actionResponse = Task.Run<ActionResponse>(async () => await CloudClient.Instance.GetActionResponse(actionResult));

                        if (actionResponse.Result.IsSuccess && QuickAccess.NoCloudError(Page, actionResponse.Result, false))
                        {
                            result2 = actionResponse.Result.Results;

                            if (result2 != null)
                            {
                                ParentAppBase.Parameters = result2.Count > 0 ? result2[0].ActionParameters : new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();
                            }
                            else
                            {
                                ParentAppBase.Parameters = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();
                            }


                            if (actionResult.Parameters != null)
                            {
                                foreach (var para in actionResult.Parameters)
                                {
                                    if (!ParentAppBase.Parameters.Any(e => e.FieldName.Equals(para.FieldName, StringComparison.OrdinalIgnoreCase)))
                                    {
                                        ParentAppBase.Parameters.Add(para);
                                    }
                                    else
                                    {
                                        foreach (var param in ParentAppBase.Parameters.FindAll(e => e.FieldName.Equals(para.FieldName, StringComparison.OrdinalIgnoreCase)))
                                        {
                                            ParentAppBase.Parameters.Remove(param);
                                        }

                                        ParentAppBase.Parameters.Add(para);
                                    }
                                }
                            }
                        }
                    }

                    // Unlike the notification path, this view model is marked as the app's main
                    // page.
                    AppBaseViewModel appBase = new AppBaseViewModel
                    {
                        AppItem = nextPage.App ?? ParentAppBase.AppItem, //dev121388 taking current app because detailmainpage is displaying from main page
                        PageItem = nextPage.Page,
                        Page = ParentAppBase.Page,
                        ParentAppBase = ParentAppBase,
                        Results = result2 ?? new List<ActionReturnResult>(),
                        Parameters = ParentAppBase.Parameters ?? new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>(),
                        PreviousParameters = list ?? new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>(),
                        IsAppMainPage = true //dev72412 - Query String concerns for Application and Application Item
                    };

                    CustomPage detailPage = new CustomPage(Page, appBase, false, CustomPageView);
                    // The top modal page is popped, without awaiting, before the page opens with
                    // false. The stored string is then cleared and the items of Page.MainViewModel
                    // refreshed.
                    Page.Navigation.PopModalAsync();
                    NavigationManager.Instance.OpenPage(detailPage, false);
                    globals.setData("");
                    Page.MainViewModel.RefreshItems();
                }
                else
                {
                    // The plain menu path needs a tapped app. Clearing PushNotificationStatus here
                    // stops a later call from taking the notification branch.
                    if (app == null)
                    {
                        return;
                    }

                    //dev57864 - Service call failed not showing
                    PushNotificationActionService.PushNotificationStatus = false;

                    HeaderViewModel.PageTitleAlignment = SetpageTitleAlignment(app.PageTitleAlignment);

                    // An app that other stored apps name as their parent acts as a folder.
                    // NavigateBack is called until it returns false, Page.ParentId is set to the
                    // app's id, and the menu and front page are rebuilt. Any other app has its
                    // front page opened.
                    if (Items.Any(i => i.ParentId == app.AddoAppId))
                    {
                        while (NavigationManager.Instance.NavigateBack())
                        {
                        }

                        Page.ParentId = app.AddoAppId;

                        MobileAction.DataModels.LocalEntity.AddoPageItem allPage = LocalLogic.GetFrontPageDetails(app);
                        HeaderViewModel.PageTitle = allPage.AddoPageTitle;
                        Title = allPage.AddoPageTitle;
                        Page.FillMenuList(this);
                        PageViewModel pageViewModel = new PageViewModel(Page.MainContent, Page.BaseViewModel);
                        Page.CurrentPageChanged(Page, pageViewModel);
                    }
                    else
                    {
                        MobileAction.DataModels.LocalEntity.AddoPageItem page = LocalLogic.GetFrontPageDetails(app);

                        if (page != null)
                        {
                            // GetPageLoadResults is async void and not awaited. This method
                            // continues, and tracks the app name, while the back-end call may
                            // still be running.
                            GetPageLoadResults(page, app);
                        }
                        else
                        {
                            Page.DisplayAlert(Resources.Error, Resources.FrontPageError, Resources.Cancel);
                        }
                    }


                    // Tracks the opened app's name with no exception, for both folder and page
                    // apps.
                    CrashesService.TrackInfo(null, null, app.AddoAppName);
                }
            }
            catch (Exception ex)
            {
                // Any failure in this method, including a blocking back-end call that throws, ends
                // in this alert. It is tracked with the app name when an app was passed.
                CrashesService.TrackInfo(ex, null, app?.AddoAppName, null, null, null, true);
                Page.DisplayAlert(Resources.Error, Resources.FrontPageError, Resources.Cancel);
            }
        }

        /// <summary>
        /// This method is async void, so a failing back-end call is not caught by ViewMainPage's
        /// try; it is caught here and the page opens with no parameters.
        /// </summary>
        public async void GetPageLoadResults(MobileAction.DataModels.LocalEntity.AddoPageItem page, MobileAction.DataModels.LocalEntity.AddoAppItem app)
        {
            // Busy state spans the whole method. The app view model is marked as the app's main
            // page in every outcome.
            IsLoading = true;
            bool loadPage = false;
            AppBaseViewModel appBase = new AppBaseViewModel { PageItem = page, AppItem = app, Page = Page, IsAppMainPage = true };

            if (!string.IsNullOrEmpty(page.BackEndCode))
            {
                ActionRequest actionResult = new ActionRequest
                {
                    ActionCode = page.BackEndCode,
                    IsPageCode = true,
                    HttpMethod = HttpPost.Get.ToString(),
                    Parameters = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>(),
                    DbOption = page.DbOption,
                    MediaFields = QuickAccess.GetMediaNames(page.Rows)
                };

                // The request starts empty and receives QuickAccess.GetSystemData() through
                // AddParameterRange with true. These are the only parameters sent.
                actionResult.Parameters = actionResult.Parameters.AddParameterRange(QuickAccess.GetSystemData(), true);

                ActionResponse response = null;

                try
                {
                    // Awaited inside its own try, so a failed call leaves response null and falls
                    // through to the no-parameter open below.
                    response = await CloudClient.Instance.GetActionResponse(actionResult);
                }
                catch (Exception ex)
                {
                    CrashesService.TrackInfo(ex, null, app?.AddoAppName, null, null, null, true);
                }

                // When NoCloudError returns false, loadPage stays false and the page still opens
                // below with no parameters.
                if (response != null && QuickAccess.NoCloudError(Page, response, false))
                {
                    List<ActionReturnResult> result = response.Results;

                    if (result != null)
                    {
                        appBase.Parameters = result.Count > 0 ? result[0].ActionParameters : new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();
                    }
                    else
                    {
                        appBase.Parameters = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();
                    }

                    // Example: returned [Id=7] and request [user=x, ID=9] end as [Id=7, user=x].
                    // Unlike ViewMainPage, returned values win over request values of the same
                    // name.
                    if (actionResult.Parameters != null)
                    {
                        foreach (Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter para in actionResult.Parameters)
                        {
                            // Only request parameters whose name, ignoring case, is not already
                            // returned are added here.
                            if (!appBase.Parameters.Any(e => e.FieldName.Equals(para.FieldName, StringComparison.OrdinalIgnoreCase)))
                            {
                                appBase.Parameters.Add(para);
                            }
                        }
                    }

                    // A MainPage-type page gets all result rows and an empty parameter list, and
                    // is opened with the extra true flag. Any other type keeps the merged
                    // parameters.
                    if (page.AddoPageType == PageType.MainPage)
                    {
                        appBase.Results = result ?? new List<ActionReturnResult>();
                        appBase.Parameters = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();
                        NavigationManager.Instance.OpenPage(new CustomPage(Page, appBase, true), true);
                    }
                    else
                    {
                        appBase.Parameters = appBase.Parameters ?? new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();
                        NavigationManager.Instance.OpenPage(new CustomPage(Page, appBase), true);
                    }

                    loadPage = true;
                }
            }

            // Reached when there is no back-end code, the call failed or NoCloudError returned
            // false. The page opens with no parameters and false as second argument, unlike the
            // successful case.
            if (!loadPage)
            {
                appBase.Parameters = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();
                NavigationManager.Instance.OpenPage(new CustomPage(Page, appBase), false);
            }

            // Loading ends only after the page has been handed to NavigationManager.
            IsLoading = false;
        }

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        private void Cancel()
        {
            // Cancels the shared source as it is now. That stops the environment request of
            // GetItems if it is running, or does nothing visible if GetCustomApps or Logout has
            // since replaced the source. A cancelled source stays cancelled, so GetItems running
            // again with no replacement in between gets an already cancelled token.
            cts.Cancel();
        }

        /// <summary>
        /// Saves the menu visibility.
        /// </summary>
        /// <param name="culture">The menu visibility value.</param>
        public void SaveMenuVisiblility(string culture)
        {
            // Writes the key that IsMenuVisibleValue reads, then hands the same text to
            // LocaleService. From that setter the parameter carries "True" or "False".
            SettingsService.SaveSettings("IsMenuVisible", culture);
            LocaleService.SetMenuVisibility(culture);
        }
        /// <summary>
        /// Sets the page title alignment.
        /// </summary>
        /// <param name="pageAlignment">The page alignment.</param>    
        /// <returns>The layout options.</returns>
        public LayoutOptions SetpageTitleAlignment(string pageAlignment)
        {
            // Null or empty gives Center. Matching is on the trimmed text and is case-sensitive: "
            // Left " gives Start and "Right" gives End, while "left" or any other value gives
            // Center.
            if (string.IsNullOrEmpty(pageAlignment))
            {
                return LayoutOptions.Center;
            }

            switch (pageAlignment.Trim())
            {
                case "Center":
                    return LayoutOptions.Center;
                case "Left":
                    return LayoutOptions.Start;
                case "Right":
                    return LayoutOptions.End;
                default:
                    return LayoutOptions.Center;
            }
        }
    }
}
