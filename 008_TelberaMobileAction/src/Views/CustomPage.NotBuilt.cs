// Temporary: stands in for the custom pages (Views/CustomPage.xaml.cs with the CustomPageViewModel
// pieces) while they are not in the build, with only the members that the built screens and the
// navigation use. It goes when those files come in (issue 8).
using System.Collections.Generic;
using System.Threading.Tasks;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.ViewModels;
using Telbera.MobileAction.Views;
using Xamarin.Forms;

namespace Telbera.MobileAction.Views
{
    public class CustomPage : StackLayout
    {
        public CustomPage(MasterDetailMainPage page, AppBaseViewModel appBase, bool isListPage = false, CustomPageViewModel parentViewModel = null)
        {
            appBase.CustomPageItem = this;
            BindingContext = new CustomPageViewModel(page, appBase);
            Children.Add(new Label { Text = $"The app opened the page {appBase.PageItem?.AddoPageName}; custom pages are not built yet." });
        }
    }
}

namespace Telbera.MobileAction.ViewModels
{
    public class CustomPageViewModel : RefreshableViewModel<object>
    {
        public CustomPageViewModel(MasterDetailMainPage page, AppBaseViewModel appBase) : base(page)
        {
            AppBase = appBase;
        }

        public override string Help => string.Empty;

        public AppBaseViewModel AppBase { get; set; }

        public bool IsFooterVisible { get; set; }

        public bool IsDocBoxIconVisible { get; set; }

        public bool IsApproveIconVisible { get; set; }

        public bool IsSelectAllVisible { get; set; }

        public string SelectAllText { get; set; }

        public bool IsCountable { get; set; }

        // ToolItem in the custom pages; always null here.
        public dynamic DocBoxTool { get; set; }

        public dynamic ApprovalTool { get; set; }

        public dynamic CheckListTool { get; set; }

        public List<ActionParameter> DocBoxColumnParameters { get; set; }

        public List<ActionParameter> ApprovalColumnParameters { get; set; }

        public List<ActionParameter> CheckListColumnParameters { get; set; }

        public void SetFocus()
        {
        }

        public void SetSelectAll(bool select, bool setValue = true)
        {
        }

        public Task RefreshSamePage() => Task.CompletedTask;

        public Task ButtonCommand(string buttonName, string nextPage, bool listItem = false, int resultNumber = 0,
            List<ActionParameter> parameters = null, bool isActionButton = false) => Task.CompletedTask;
    }
}
