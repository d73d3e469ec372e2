/*
 * View model for a page that lists child menu items: it takes its title and navigation from the
 * page's shared MainViewModel, hides the home button while active, and exposes a command that
 * returns to the home page.
 */
using Telbera.Common.Code.MOST.Cloud.Appa.Common.Client.ClientObjects;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Code.MOST.Cloud.Apps.UserConfiguration.Client.CloudObjects;
using Telbera.MobileAction.Resources.Languages;
using Telbera.MobileAction.Views;
using Microsoft.Maui.Graphics;
using System.Windows.Input;

namespace Telbera.MobileAction.ViewModels;
public class ParentViewModel : RefreshableViewModel<object>
{

    public override string Help => QuickAccess.GetTranslatedText(AppBase.PageItem.AddoPageHelp.SafeTrim());
    public string ParentTitle => mainViewModel.Title;
    public Color BackgroundColor => Color.FromArgb("#502BD4");
    public Color TextColor => Color.FromArgb("#FFFFFF");
    public AppBaseViewModel AppBase { get; set; }
    public MainViewModel mainViewModel { get; set; }
    public ICommand GoBackCommand { get; set; }
    public ParentViewModel(MasterDetailMainPage page, params object[] parameters) : base(page, parameters)
    {
        // Kept so that ParentTitle and GoBack read from and act on the same main view model the
        // page holds.
        mainViewModel = page.MainViewModel;
        mainViewModel.IsHomeButtonVisible = false;
        GoBackCommand = new Command(() => GoBack());
    }
    public void GoBack()
    {
        mainViewModel.GotoHome();
    }
}
