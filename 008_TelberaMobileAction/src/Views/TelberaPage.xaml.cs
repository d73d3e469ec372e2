/*
 * Builds a menu panel whose entries run commands on a view model created for the given
 * master-detail page. The constructor loads the XAML, makes that view model the binding context
 * and then fills the MenuList container in code, each entry pairing a resource text, an icon and a
 * command, followed by a separator.
 */
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TelberaPage : StackLayout
    {
        public TelberaPage(MasterDetailMainPage page)
        {
            // InitializeComponent must run first, since it creates MenuList, which FillMenuList
            // writes to.
            InitializeComponent();
            var viewModel = new TelberaViewModel(page);
            BindingContext = viewModel;
            FillMenuList(viewModel);
        }

        private void FillMenuList(TelberaViewModel viewModel)
        {
            // Clearing first means a repeated call replaces the menu instead of appending a second
            // copy.
            MenuList.Children.Clear();

            // Entries appear in the order added: approval, document box, add form, then about.
            MenuList.Children.Add(new MenuListItem
            {
                Text = Properties.Resources.Approval,
                Command = viewModel.ApprovalCommand,
                Source = ImageFunctions.GetImageSource("Icon3"),
                AutomationId = "btnSetting"
            });
            MenuList.Children.Add(new MenuListSeparator());

            MenuList.Children.Add(new MenuListItem
            {
                Text = Properties.Resources.DocBox,
                Command = viewModel.DocBoxCommand,
                Source = ImageFunctions.GetImageSource("Icon3"),
                AutomationId = "btnSetting"
            });
            MenuList.Children.Add(new MenuListSeparator());


            MenuList.Children.Add(new MenuListItem
            {
                Text = Properties.Resources.AddForm,
                Command = viewModel.AddFormCommand,
                Source = ImageFunctions.GetImageSource("Icon3"),
                AutomationId = "btnSetting"
            });
            MenuList.Children.Add(new MenuListSeparator());

            MenuList.Children.Add(new MenuListItem
            {
                Text = Properties.Resources.About,
                Command = viewModel.AboutCommand,
                Source = ImageFunctions.GetImageSource("About"),
                AutomationId = "btnAbout"
            });
            MenuList.Children.Add(new MenuListSeparator());
        }

    }
}
