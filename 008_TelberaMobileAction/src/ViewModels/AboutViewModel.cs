/*
 * Backs an about screen. It shows the app version with the device bundle version, the device id,
 * the SystemId read from stored settings at construction, and the user document list from
 * LocalLogic, and it offers commands that open the homepage and mail sales. Documents open through
 * ViewPdf, which asks the cloud client for the document by title and otherwise looks up content by
 * an embedded resource path, then saves and opens the bytes or shows an error. ViewUserDoc runs
 * ViewPdf for environment documents under DoLoading, while ViewDoc starts it on a worker thread
 * without waiting. GetCloudName maps the connected host URL back to its dictionary key.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.Common.Models;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using Plugin.DeviceInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
    public class AboutViewModel : BaseViewModel
    {
        public string AppVersion { get { return Resources.ApplicationVersion + " " + DeviceService.Instance.BundleVersion; } }

        public List<DataModels.LocalEntity.UserDocument> UserDocs { get; set; }

        public override string Title => Resources.About;

        public override string Help => Resources.HelpSettings;

        public override string SystemId { get; set; }

        public string NotificationDeviceId { get { return CrossDeviceInfo.Current.Id; } }
        public string NotificationDeviceIdText { get { return Resources.DeviceID + ": "; } }
        #region commands

        public ICommand HomePageCommand { get; set; }
        public ICommand ContactSalesCommand { get; set; }

        #endregion

        #region properties - cached

        public ParameterCommand paraCommand { get; set; }

        #endregion

        public AboutViewModel(MasterDetailMainPage page) : base(page)
        {
            // Settings are read once here, so a SystemId changed later is not seen until a new
            // view model is built.
            var settings = SettingsService.Instance.LoadSettings(new string[]
            {
                "CloudUrl", "SystemId", "Username", "Password", "RememberMe", "IsDemo", "Configuration", "ThemeName", "ThemeXmlDefinition"
            });
            SystemId = settings["SystemId"];

            UserDocs = LocalLogic.GetDocs();

            // Opens the homepage resource URI in the system-preferred browser mode.
            HomePageCommand = new Command(async () =>
                await Browser.OpenAsync(Resources.HomepageUri, BrowserLaunchMode.SystemPreferred)
            );

            ContactSalesCommand = new Command(ShowContactSales);
        }

        #region methods

        static void ShowContactSales()
        {
            DeviceService.Instance.SendEmail(Resources.SalesEmail);
        }

        public async Task<bool> ViewUserDoc(string title)
        {
            // DoLoading receives a callback that sets the main view model's IsLoading flag, and
            // ViewPdf is called with isEnvironmentDoc true so the cloud lookup asks for an
            // environment document.
            return await Functions.DoLoading(async () =>
            {
                return await ViewPdf(title, true);
            }, i => Page.MainViewModel.IsLoading = i);
        }

        public async Task<bool> ViewPdf(string pdfName, bool isEnvironmentDoc = false)
        {
            bool result = false;
            try
            {
                Page.MainViewModel.IsLoading = true;
                // Example: pdfName "Guide" gives "Telbera.MobileAction.Files.Guide".
                string filePath = string.Format("{0}.{1}", "Telbera.MobileAction.Files", pdfName);

                UserDocument cloudDoc = await CloudClient.Instance.GetUserDocument(new UserDocument
                {
                    Title = pdfName,
                    IsEnvironmentDoc = isEnvironmentDoc
                }, true, false);
                byte[] contentdata;
                string fileName = pdfName;
                // Cloud bytes win when present, and the saved file is then named after the cloud
                // title plus .pdf; otherwise the local lookup uses filePath and the file keeps the
                // bare pdfName.
                if (cloudDoc?.BinaryData != null)
                {
                    contentdata = cloudDoc.BinaryData;
                    fileName = cloudDoc.Title + ".pdf";
                }
                else
                {
                    contentdata = CommonOperations.GetDemoContent(filePath);
                }

                // A null from whichever source was used ends in an error dialog naming pdfName
                // instead of opening a file.
                if (contentdata != null)
                {
                    QuickAccess.SaveFileAsAndOpen(new Models.Attachment(fileName, contentdata), fileName, false);
                }
                else
                {
                    CommonOperations.ShowErrorDialog(Page, Code.Application.Instance.Title, string.Format(Resources.OpeningFileFailed, pdfName));
                }
            }
            catch (Exception ex)
            {
                // Any exception in the lookup, save or open is caught and shown with its message,
                // so callers never see it thrown.
                CommonOperations.ShowErrorDialog(Page, Code.Application.Instance.Title, string.Format("{0} : {1}", Resources.Error, ex.Message));
            }
            return result;
        }

        /// <summary>
        /// Starts the download on a worker thread and clears the loading flag at once, without
        /// waiting for it to finish, and again when it finishes.
        /// </summary>
        public void ViewDoc(string title)
        {
            // 2023.8.2 to avoid freezing, without waiting for the reply
            Task.Run(async () => { await ViewPdf(title); Page.MainViewModel.IsLoading = false; });
            Page.MainViewModel.IsLoading = false;
        }

        public async Task<UplinkInfo> GetUplinkInfo()
        {
            return await CloudClient.Instance.GetUplinkInfo(true);
        }

        public string GetCloudName ()
        {
            // Doesn't work when multiple Url being used.
            var cloudUrls = CommonDictionary.CloudUrls;

            // A host URL that is not in the dictionary has no cloud name.
            int index = cloudUrls.Values.ToList().IndexOf(CloudClient.Instance.ConnectionInfo.HostUrl);

            // IndexOf finds the first value equal to the host URL, and ElementAt reads the key at
            // that same position, relying on Values listing entries in the dictionary's own
            // enumeration order; a host URL matching the second value gives index 1 and the second
            // key, while -1 gives an empty name.
            return index < 0 ? string.Empty : cloudUrls.ElementAt(index).Key;
        }
        #endregion
    }
}
