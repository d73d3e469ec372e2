/*
 * Backs a landing page whose three commands open fixed portal addresses through the system
 * launcher and whose about command shows version details. ShowAbout builds the app name with its
 * bundle version and the cloud client version. A signed-in support user outside demo mode gets a
 * plain alert, and everyone else gets an action sheet that can open the homepage or start a sales
 * email.
 */
using Telbera.Common.Code;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
    public class TelberaViewModel : BaseViewModel
    {
        public override string Title => Resources.Telbera;

        public override string Help => Resources.HelpSettings;

        #region properties - commands

        public ICommand ApprovalCommand { get; set; }
        public ICommand DocBoxCommand { get; set; }

        public ICommand AddFormCommand { get; set; }
        public ICommand AboutCommand { get; set; }

        #endregion

        public TelberaViewModel(MasterDetailMainPage page) : base(page)
        {
            ApprovalCommand = new Command(async () => 
                await Launcher.OpenAsync(new Uri("https://portal.example:8889/Application/Approval")));
            DocBoxCommand = new Command(async () => 
                await Launcher.OpenAsync(new Uri("https://portal.example:8889/Application/DocBox")));
            AddFormCommand = new Command(async () => 
                await Launcher.OpenAsync(new Uri("https://portal.example:8889/Application/AddForms")));

            AboutCommand = new Command(ShowAbout);
        }

        async void ShowAbout()
        {
            // A missing connection gives an empty user, so the comparison below does not throw.
            string sUser = Code.CloudClient.Instance.ConnectionInfo?.User ?? string.Empty;
            string sName = Code.Application.Instance.Title + " v" + DeviceService.Instance.BundleVersion;
            string sCloud = Resources.CloudClient + " v" + Code.CloudClient.Instance.AppVersion;
            if (Code.Application.Instance.IsDemo == false && sUser.Equals("SUPPORTUSER", StringComparison.OrdinalIgnoreCase))
            {
                string sBody = string.Format(
                    "{0}{1}\nCopyright ©  {2}",
                    (Code.Application.Instance.IsDemo ? Resources.DemoModeTitle + "\n" : null),
                    sCloud,
                    DateTime.Now.Year);

                await Page.DisplayAlert(sName, sBody, Resources.Close);
            }
            else
            {
                // The first line is the app name, followed by " - " and the demo title in demo
                // mode.
                string sBody = string.Format(
                    "{0}{1}\n{2}\nCopyright ©  {3}",
                    sName, 
                    (Code.Application.Instance.IsDemo ? " - " + Resources.DemoModeTitle : null),
                    sCloud, 
                    DateTime.Now.Year);

                // The returned button text is compared with the resource strings; Close or a
                // dismissed sheet matches neither and does nothing.
                var sAction = await Page.DisplayActionSheet(sBody, Resources.Close, null, Resources.Homepage, Resources.ContactSales);
                if (sAction == Resources.Homepage)
                {
                    await Launcher.OpenAsync(new Uri(Resources.HomepageUri));
                }
                else if (sAction == Resources.ContactSales)
                {
                    DeviceService.Instance.SendEmail(Resources.SalesEmail);
                }
            }
        }

    }
}
