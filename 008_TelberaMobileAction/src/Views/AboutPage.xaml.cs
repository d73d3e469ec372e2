/*
 * Builds an About view with a menu of links and a collapsible panel of environment details. The
 * constructor creates the view model, sets it as the binding context, fills the menu and then
 * builds the details grid once. Tapping the panel header toggles isExpanded, which switches the
 * icon and adds that same grid to ContentPanel or removes it. The grid's values are read only at
 * construction, so the panel keeps showing the connection details from when the page was created.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.ViewModels;
using Telbera.MobileAction.DataModels.LocalEntity;
using AR = Telbera.MobileAction.Properties.Resources;

namespace Telbera.MobileAction.Views
{
    public partial class AboutPage : StackLayout
    {
        /// <summary>
        /// The panel starts collapsed, which matches the collapsed icon set in AddExpandablePanel.
        /// </summary>
        public bool isExpanded = false;
        /// <summary>
        /// This grid is built once and reused: each expand adds it to ContentPanel and each
        /// collapse clears it out again.
        /// </summary>
        public RowItem rowItem = new RowItem();

        public AboutPage(MasterDetailMainPage page)
        {
            InitializeComponent();
            AboutViewModel viewModel = new AboutViewModel(page);
            BindingContext = viewModel;
            FillMenuList(viewModel);
            AddExpandablePanel(viewModel);
        }

        public void OnExpanderTapped(object sender, EventArgs e)
        {
            // The flag is flipped first so the icon, the child list and the fade all follow the
            // new state.
            isExpanded = !isExpanded;
            ImageSource imageExpandable = isExpanded ? ImageFunctions.GetImageSource("ExpanderExpanded") : ImageFunctions.GetImageSource("ExpanderCollapsed");
            Expander.Source = imageExpandable;
            // The grid is added before the fade starts, so it is present while the opacity rises
            // to 1.
            if (isExpanded)
                ContentPanel.Children.Add(rowItem);
            // FadeTo is not awaited, so on collapse the Clear below runs immediately after the
            // fade begins.
            ContentPanel.FadeTo(isExpanded ? 1 : 0);
            if (!isExpanded)
                ContentPanel.Children.Clear();
        }

        private void AddExpandablePanel(AboutViewModel viewModel)
        {
            ExpanderText.Text = AR.EnvironmentInfo;
            Expander.Source = ImageFunctions.GetImageSource("ExpanderCollapsed");
            Expander.BackgroundColor = Color.Transparent;
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += OnExpanderTapped;
            ExpanderText.GestureRecognizers.Add(tapGestureRecognizer);
            // If ConnectionInfo is null, systemId is null and its row shows only ": ".
            string systemId = CloudClient.Instance.ConnectionInfo?.SystemId;
            string cloudName = viewModel.GetCloudName();
            string dbServerName = CloudClient.Instance.ConnectionInfo?.HostUrl.Split('/')[2];
            string IFSVersion = "";
            string IFSDataBaseUrl = "";
            string connectionType = "";
            // GetUplinkInfo runs on the thread pool, and reading Result blocks the constructor
            // until it finishes. When it returns null, the three values stay empty strings.
            var info = System.Threading.Tasks.Task.Run(() => viewModel.GetUplinkInfo()).Result;
            if (info != null)
            {
                IFSVersion = info.IFSVersion;
                IFSDataBaseUrl = info.DatabaseUrl;
                connectionType = info.ConnectionType;
            }
            // Labels go in column 0 and their values, each prefixed with ": ", go in column 1.
            // Both columns size to their content.
            rowItem.ColumnDefinitions = new Xamarin.Forms.ColumnDefinitionCollection { new ColumnDefinition { Width = GridLength.Auto }, new ColumnDefinition { Width = GridLength.Auto } };
            rowItem.RowDefinitions = new RowDefinitionCollection {  new RowDefinition { Height = GridLength.Auto }, new RowDefinition { Height = GridLength.Auto } };

            // System Id
            rowItem.Children.Add(new Label() { Text = AR.SystemId }, 0, 0);
            rowItem.Children.Add(new Label() { Text = $": {systemId}" }, 1, 0);
            // Cloud and db server
            rowItem.Children.Add(new Label() { Text = AR.Cloud }, 0, 1);
            // This value spans two lines: the cloud name, then the indented server host.
            rowItem.Children.Add(new Label { Text = $": {cloudName}{Environment.NewLine}  {dbServerName}" }, 1, 1);
            // IFSVersion
            rowItem.Children.Add(new Label { Text = AR.IFSVersion }, 0, 2);
            rowItem.Children.Add(new Label { Text = $": {IFSVersion}" }, 1, 2);
            // IFS Database Url
            rowItem.Children.Add(new Label { Text = AR.IFSDataBase_URL }, 0, 3);
            rowItem.Children.Add(new Label { Text = $": {IFSDataBaseUrl}" }, 1, 3);
            // connection type
            rowItem.Children.Add(new Label { Text = AR.ConnectionType }, 0, 4);
            rowItem.Children.Add(new Label { Text = $": {connectionType}" }, 1, 4);
        }

        private void FillMenuList(AboutViewModel viewModel)
        {
            var userDocsTask = viewModel.UserDocs;

            // The menu is rebuilt on the main thread because it changes UI children. Clearing
            // first keeps a repeat call from duplicating entries.
            Device.BeginInvokeOnMainThread(() =>
            {
                MenuList.Children.Clear();
                {
                    MenuList.Children.Add(new MenuListSeparator());
                    MenuList.Children.Add(new MenuListItem
                    {
                        Text = AR.Homepage,
                        Command = viewModel.HomePageCommand,
                        AutomationId = "btnAbout",
                        DisplayContentViewImageCircle = false,
                        Source = ImageFunctions.GetImageSource("Logo"),
                    });
                    MenuList.Children.Add(new MenuListSeparator());

                    // only show contact sales for users other than these
                    var up = CloudClient.Instance.ConnectionInfo?.User;
                    // Three user names, compared ignoring case, do not get the contact sales
                    // entry. A null user does get it.
                    if (!(
                        string.Equals(up, "USERA", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(up, "USERB", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(up, "USERC", StringComparison.OrdinalIgnoreCase)
                        ))
                    {
                        MenuList.Children.Add(new MenuListItem
                        {
                            Text = AR.ContactSales,
                            Command = viewModel.ContactSalesCommand,
                            AutomationId = "btnAbout",
                            DisplayContentViewImageCircle = false,
                        });
                        MenuList.Children.Add(new MenuListSeparator());
                    }

                    // Each document gets its own entry, whose command opens that document by its
                    // title. The title is also part of the AutomationId, which tells the entries
                    // apart.
                    foreach (UserDocument doc in viewModel.UserDocs)
                    {
                        MenuList.Children.Add(new MenuListItem
                        {
                            Text = doc.Title,
                            Command = new Command(async () => await viewModel.ViewUserDoc(doc.Title)),
                            AutomationId = $"btnAbout_{doc.Title}",
                            DisplayContentViewImageCircle = false,
                            Source = ImageFunctions.GetImageSource("pdf9632")
                        });
                        MenuList.Children.Add(new MenuListSeparator());

                    }
                }
            });

            // This runs right after the menu work is queued, not inside the main-thread callback.
            if (Device.RuntimePlatform == Device.iOS)
                lblAppVersion.FontSize = 15;
        }
    }
}
