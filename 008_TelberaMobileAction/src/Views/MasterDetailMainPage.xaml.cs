/*
 * Runs the app's main shell: a master-detail page whose detail area is a scrollable content view
 * that navigation swaps, plus two menus built from the custom apps the view model returns. The
 * constructor creates a MainViewModel, registers it with NavigationManager and subscribes to its
 * page-change event, so each navigation ends in CurrentPageChanged, which swaps the content,
 * binding context, scroll position and titles. Both menus are rebuilt in FillMenuList whenever the
 * view model reports a change to Items. ParentId drills into a group of apps, and the back button
 * climbs back out of it, logging out once at the top level. Footer, scroll and dialog helpers are
 * exposed for other code to drive the shell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telbera.Common.Code;
using Telbera.Common.Models;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterDetailMainPage : MasterDetailPage
    {
        /// <summary>
        /// Wraps MainContentView.Content, so setting it replaces whatever page is currently shown
        /// in the detail area.
        /// </summary>
        public View MainContent
        {
            get { return MainContentView.Content; }
            set { MainContentView.Content = value; }
        }
        
        public double MainContentViewHeight => MainContentView.Height;
        public Grid MainGridView => MainGrid;

        /// <summary>
        /// Direct cast of the current content's binding context; the three properties below all
        /// derive from it, and RefreshableViewModel and CustomPageViewModel use 'as', so they are
        /// null when the shown page's model does not implement those types.
        /// </summary>
        public BaseViewModel BaseViewModel => (BaseViewModel)MainContent.BindingContext;
        public MainViewModel MainViewModel => (MainViewModel) BindingContext;
        public IRefreshableViewModel RefreshableViewModel => BaseViewModel as IRefreshableViewModel;
        public CustomPageViewModel CustomPageViewModel => BaseViewModel as CustomPageViewModel;
        /// <summary>
        /// Null means the top level; otherwise it holds the id of the group whose child apps
        /// MenuList shows, and FillMenuList and the back handler both read it.
        /// </summary>
        public long? ParentId { get; set; }
        public LoginViewModel LoginViewModel { get; set; }
        
        public MasterDetailMainPage(LoginViewModel loginViewModel,string ApppageName = "", string apName = "",bool callingFromApp = false)
        {
            Config.loginStatus = true;
            var innerLabel = new Label { Text = "Loading me..." };
            var loadingPanel = new StackLayout();
            var indicator = new ActivityIndicator();
            loadingPanel.Children.Add(innerLabel);
            loadingPanel.Children.Add(indicator);

            // Must run before any named XAML element (lblPageLoadingText, MenuList,
            // MainContentView) is touched below.
            InitializeComponent();

            LoginViewModel = loginViewModel;

            NavigationPage.SetHasNavigationBar(this, false);

            MainViewModel viewModel = new MainViewModel(this, loginViewModel);
            viewModel.RefreshItems();
            // The handler is attached after the first RefreshItems call, so only Items changes
            // raised from here on rebuild the menus.
            viewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(viewModel.Items))
                {
                    FillMenuList(viewModel);
                }
            };

            // Init has to come before Instance is used on the next line, where every later
            // navigation is routed into CurrentPageChanged.
            NavigationManager.Init(viewModel);
            NavigationManager.Instance.CurrentPageChanged += CurrentPageChanged;

            BindingContext = viewModel;
            // Text FontSize for lblPageLoadingText for iOS
            if (Device.RuntimePlatform == "iOS")
            {
                lblPageLoadingText.FontSize = 15;
            }
           
            // MainViewModel reads BindingContext, so these calls only reach the new view model
            // because BindingContext was assigned just above.
            MainViewModel.HeaderViewModel.RefreshToolbar();
            MainViewModel.HeaderViewModel.PageTitle = Properties.Resources.Overview;

            // A second refresh, now with the Items handler attached, so the menus get filled when
            // the shell is opened this way.
            if(callingFromApp)
            {
                MainViewModel.RefreshItems();
            }
        }

        /// <summary>
        /// Always returns true, so the platform's default back handling never runs; this method
        /// decides every back press itself.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // A pending push-notification page means the shell was opened from a notification: a
            // fresh shell replaces the application page and all push state is cleared, so the next
            // back press falls through to normal navigation.
            if (!string.IsNullOrEmpty(DependencyService.PushNotificationActionService.PushNotificationPageName))
            {
                MasterDetailMainPage MasterDetailObj = new MasterDetailMainPage(LoginViewModel, null, null, false);
                Code.Application.Instance.Page = MasterDetailObj;
                DependencyService.PushNotificationActionService.PushNotificationStatus = false;
                DependencyService.PushNotificationActionService.PushNotificationPageName = string.Empty;
                DependencyService.PushNotificationActionService.PushNotificationAppName = string.Empty;
                DependencyService.PushNotificationActionService.NotificationUser = string.Empty;
                DependencyService.PushNotificationActionService.CurrentUser = string.Empty;
                DependencyService.PushNotificationActionService.TagNames = null;
                Navigation.PushAsync(MasterDetailObj);
            }
            else if (!NavigationManager.Instance.NavigateBack())
            {

                // NavigateBack returned false, so there is no page history; the group level is
                // climbed instead. Example: ParentId 7 and the item with AddoAppId 7 has ParentId
                // 3, so ParentId becomes 3; with no matching item FirstOrDefault yields null,
                // which is the top level.
                if (ParentId != null)
                {
                    ParentId = MainViewModel.Items.Where(i => i.AddoAppId == ParentId).Select(i => i.ParentId).FirstOrDefault();
                    RefreshableViewModel.RebindItems();
                    MainViewModel.HeaderViewModel.RefreshToolbar();
                }
                else
                {
                    // At the top level logout runs on a thread-pool task that is not awaited, so
                    // the back handler returns at once.
                    Task.Run(async () =>
                    {
                        await MainViewModel.Logout();
                    });
                }
            }

            return true;
        }

        /// <summary>
        /// Rebuilds both menus from scratch. MenuList shows the children of ParentId with a
        /// separator before and after each entry, and adds Settings, About and Logout only at the
        /// top level. HamburgerMenuList always shows every top-level app plus Homepage, Settings
        /// (unless hidden), About and Logout, and it sets the header title when inside a group.
        /// </summary>
        public void FillMenuList(MainViewModel viewModel)
        {
            MenuList.Children.Clear();
            MenuList.Children.Add(new MenuListSeparator());
            List<MenuListItem> menuItems = viewModel.GetCustomApps(ParentId);

            foreach (MenuListItem item in menuItems)
            {
                item.DisplayImageCircle = true;
                item.DisplayContentViewImageCircle = true;
                MenuList.Children.Add(item);
                MenuList.Children.Add(new MenuListSeparator());
            }
            if (ParentId == null)
            {
                if (!viewModel.HideSettings)
                {
                    var btnSettings = new MenuListItem
                    {
                        Text = Properties.Resources.Settings,
                        Command = viewModel.SettingsCommand,
                        Source = ImageFunctions.GetImageSource("Settings"),
                        AutomationId = "btnSetting",
                        StyleIdText = "btnSetting",
                        DisplayContentViewImageCircle = true,
                        DisplayImageCircle = true
                    };
                    // In demo mode the menu entry keeps its default font size instead of the view
                    // model's MenuFontSize; the same rule is applied to About and Logout below.
                    if(!Code.Application.Instance.IsDemo)
                    {
                        btnSettings.FontSize = viewModel.MenuFontSize;
                    }
                    MenuList.Children.Add(btnSettings);
                    MenuList.Children.Add(new MenuListSeparator());
                }

                var btnAbout = new MenuListItem
                {
                    Text = Properties.Resources.About,
                    Command = viewModel.AboutCommandNew,
                    Source = ImageFunctions.GetImageSource("About"),
                    AutomationId = "btnAbout",
                    StyleIdText = "btnAbout",
                    DisplayContentViewImageCircle = true,
                    DisplayImageCircle = true
                };
                if (!Code.Application.Instance.IsDemo)
                {
                    btnAbout.FontSize = viewModel.MenuFontSize;
                }
                MenuList.Children.Add(btnAbout);
                MenuList.Children.Add(new MenuListSeparator());
                
                var btnLogout = new MenuListItem
                {
                    Text = Properties.Resources.Logout,
                    Command = viewModel.LogoutCommand,
                    Source = ImageFunctions.GetImageSource("Icon4"),
                    AutomationId = "btnLogout",
                    StyleIdText = "btnLogout",
                    DisplayContentViewImageCircle = true,
                    DisplayImageCircle = true
                };
                if (!Code.Application.Instance.IsDemo)
                {
                    btnLogout.FontSize = viewModel.MenuFontSize;
                }
                MenuList.Children.Add(btnLogout);
                MenuList.Children.Add(new MenuListSeparator());
            }
            
            HamburgerMenuList.Children.Clear();
             
            // Passing null asks for the top-level apps, which fill the hamburger menu whatever
            // ParentId is.
            List<MenuListItem> totalMenuItems = viewModel.GetCustomApps(null);
            if (ParentId != null)
            {
                // Finds the item whose AppId equals ParentId; with no match or an empty
                // MainPageTitle the header is left unchanged.
                string title = totalMenuItems.Where(x => x.AppId == ParentId)?.FirstOrDefault()?.MainPageTitle;
                string titleAlignment = totalMenuItems.Where(x => x.AppId == ParentId)?.FirstOrDefault()?.MainPageTitleAlignment;
                if (!string.IsNullOrEmpty(title))
                {
                    title = Code.QuickAccess.GetTranslatedText(title);
                    viewModel.HeaderViewModel.PageTitle = title;
                    viewModel.Title = title;
                    viewModel.HeaderViewModel.PageTitleAlignment = viewModel.SetpageTitleAlignment(titleAlignment);
                    viewModel.HeaderViewModel.ParentPageTitleAlignment = viewModel.HeaderViewModel.PageTitleAlignment;
                    // SetTopText runs the text through GetTranslatedText again before writing the
                    // header title.
                    SetTopText(title);
                }
            }

            foreach (MenuListItem item in totalMenuItems)
            {
                // A fixed row height of 58 is used for every hamburger entry, including the fixed
                // buttons below.
                item.HeightRequest = 58;
                item.DisplayImageCircle = true;
                item.DisplayContentViewImageCircle = true;
                HamburgerMenuList.Children.Add(item);
                HamburgerMenuList.Children.Add(new MenuListSeparator());
            }

            var btnHomePage = new MenuListItem
            {
                Text = Properties.Resources.Homepage,
                Command = viewModel.HomePageCommand,
                Source = ImageFunctions.GetImageSource("Menu"),
                AutomationId = "btnAbout",
                StyleIdText = "btnAbout",
                DisplayContentViewImageCircle = true,
                DisplayImageCircle = true,
                HeightRequest = 58
            };
            HamburgerMenuList.Children.Add(btnHomePage);
            HamburgerMenuList.Children.Add(new MenuListSeparator());
            if (!viewModel.HideSettings)
            {

                var btnHamburgerSettings = new MenuListItem
                {
                    Text = Properties.Resources.Settings,
                    Command = viewModel.SettingsCommand,
                    Source = ImageFunctions.GetImageSource("Settings"),
                    AutomationId = "btnSetting",
                    StyleIdText = "btnSetting",
                    DisplayContentViewImageCircle = true,
                    DisplayImageCircle = true,
                    HeightRequest = 58
                };
                HamburgerMenuList.Children.Add(btnHamburgerSettings);
                HamburgerMenuList.Children.Add(new MenuListSeparator());
            }

            var btnHamburgerAbout = new MenuListItem
            {
                Text = Properties.Resources.About,
                Command = viewModel.AboutCommandNew,
                Source = ImageFunctions.GetImageSource("About"),
                AutomationId = "btnAbout",
                StyleIdText = "btnAbout",
                DisplayContentViewImageCircle = true,
                DisplayImageCircle = true,
                HeightRequest = 58
            };
            HamburgerMenuList.Children.Add(btnHamburgerAbout);
            HamburgerMenuList.Children.Add(new MenuListSeparator());

            var btnHamburgerLogout = new MenuListItem
            {
                Text = Properties.Resources.Logout,
                Command = viewModel.LogoutCommand,
                Source = ImageFunctions.GetImageSource("Icon4"),
                AutomationId = "btnLogout",
                StyleIdText = "btnLogout",
                DisplayContentViewImageCircle = true,
                DisplayImageCircle = true,
                HeightRequest = 58
            };
            HamburgerMenuList.Children.Add(btnHamburgerLogout);
            HamburgerMenuList.Children.Add(new MenuListSeparator());

            // After the menus are built, a pending push notification opens the main page with
            // false; otherwise it opens with true only when Globals holds non-empty data, and in
            // any other case nothing is opened.
            if (DependencyService.PushNotificationActionService.PushNotificationStatus)
            {
                viewModel.ViewMainPage(null,false);
            }
            else
            if (!string.IsNullOrEmpty(Globals.getInstance().getData()))
            {
                viewModel.ViewMainPage(null, true);
            }
        }

        /// <summary>
        /// Called by NavigationManager on each navigation. The content is set before its binding
        /// context so the new page receives its view model, then scroll, titles, toolbar, focus and
        /// flyout state are brought in line with it.
        /// </summary>
        public void CurrentPageChanged(object sender, PageViewModel args)
        {
            MainViewModel.RefreshContentVisibility();
            // The view model may be null; the title update below is guarded for that, while the
            // content is still swapped.
            BaseViewModel viewModel = (BaseViewModel)args.ViewModel;

            MainContent = args.Page;
            MainContent.BindingContext = viewModel;

            // If the avoid scroll  is true the do not call the scroll
            if (!args.AvoidScroll)
            {
                // Restores the page's stored scroll offset without animation unless the navigation
                // asked to keep the current position.
                MainContentView.ScrollToAsync(0, args.ScrollPosition, false);
            }

            if (viewModel != null)
            {
                MainViewModel.PageTitle = Code.QuickAccess.GetTranslatedText(viewModel.Title);
                MainViewModel.HeaderViewModel.PageTitle = Code.QuickAccess.GetTranslatedText(viewModel.Title);
                MainViewModel.PageLoadingText = viewModel.LoadingText;
            }
            MainViewModel.HeaderViewModel.RefreshToolbar();

            // CustomPageViewModel is read from MainContent, so this focuses the page that was just
            // shown.
            CustomPageViewModel?.SetFocus();
            // Closes the master/flyout pane so the newly shown page is visible after a menu tap.
            IsPresented = false;
        }
        
        /// <summary>
        /// Replaces the footer with the given layout; on success an info event is tracked with the
        /// error flag false, and on failure the exception is tracked and the footer hidden through
        /// IsFooterVisible.
        /// </summary>
        public void AddFooter(Grid layout)
        {
            try
            {
                FooterContent.Children.Clear();
                FooterContent.Children.Add(layout);
                CrashesService.TrackInfo(null, null, null, null, null, null, false);
            }
            catch (Exception ex)
            {
                CrashesService.TrackInfo(ex, null, null, null, null, null, true);
                MainViewModel.IsFooterVisible = false;
            }
        }

        public void ClearFooter()
        {
            FooterContent.Children.Clear();
        }

        public void SetTopText(string text)
        {
            MainViewModel.HeaderViewModel.PageTitle = Code.QuickAccess.GetTranslatedText(text);
        }

        public void ScrollToTop()
        {
            // The scroll task is not awaited, so callers continue before the scroll finishes.
            MainContentView.ScrollToAsync(0, 0, false);
        }

        public void ScrollTo(double y, bool animate = true)
        {
            MainContentView.ScrollToAsync(0, y, animate);
        }

        /// <summary>
        /// Returns the current vertical offset, a value ScrollTo can later take to restore the
        /// position.
        /// </summary>
        public double GetScrollY()
        {
            return MainContentView.ScrollY;
            
        }

        public async Task<bool> DisplayDialog(string title, string message, string cancelButton = null, MessageType messageType = MessageType.Error)
        {
            // Forwards to the Dialog helper; the result is whatever ShowDialogBox returns.
            return await Dialog.ShowDialogBox(title, message, cancelButton, messageType);
        }

        public async Task<bool> DisplayConfirmation(string title, string message, string confirmationButton = null, string cancelButton = null, MessageType messageType = MessageType.Message)
        {
            // ShowConfirmationBox returns a nullable bool; a null result is treated as false, the
            // same as a cancel.
            return await Dialog.ShowConfirmationBox(title, message, confirmationButton, cancelButton, messageType) ?? false;
        }
    }
}
