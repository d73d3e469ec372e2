/*
 * Backs the settings page with pickers for language, currency format, date format, analytics and
 * menu visibility. Each index property reads its saved key from SettingsService on every get and
 * returns that key's position among its dictionary's keys. A set maps the index back to a key,
 * saves it and applies it through LocaleService. The constructor builds the option dictionaries,
 * works out the device date culture and resyncs the saved date format. It also wires two confirmed
 * commands: one clears credentials and one clears the local cache, and both log out.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Common.Code;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        #region UIElements

        public Dictionary<string, string> LanguageItems { get; set; }

        public Dictionary<string, string> CurrencyFormatItems { get; set; }

        public Dictionary<string, string> DateFormatItems { get; set; }

        #endregion UIElements

        #region Properties

        /// <summary>
        /// The getter gives -1 when the saved culture is not a key. Both directions rely on the
        /// dictionary's enumeration order, and ElementAt throws for an index outside the entries.
        /// </summary>
        public int LanguageSelectedIndex
        {
            get
            {
                var culture = SettingsService.LoadSettings("CurrentCulture");
                return LanguageItems.Keys.ToList().IndexOf(culture);
            }
            set
            {
                // Comparing with the current index skips the save when the picker sends back the
                // value it already shows.
                if (LanguageSelectedIndex != value)
                {
                    SaveCurrentCulture(LanguageItems.ElementAt(value).Key);
                }
            }
        }

        public int CurrencyFormatSelectedIndex
        {
            get
            {
                var culture = SettingsService.LoadSettings("CurrentCurrencyFormat");
                return CurrencyFormatItems.Keys.ToList().IndexOf(culture);
            }
            set
            {
                if (CurrencyFormatSelectedIndex != value)
                {
                    SaveCurrentCurrencyFormat(CurrencyFormatItems.ElementAt(value).Key);
                }
            }
        }

        public int DateFormatSelectedIndex
        {
            get
            {
                var culture = SettingsService.LoadSettings("CurrentDateFormat");
                return DateFormatItems.Keys.ToList().IndexOf(culture);
            }
            set
            {
                if (DateFormatSelectedIndex != value)
                {
                    SaveCurrentDateFormat(DateFormatItems.ElementAt(value).Key);
                }
            }
        }

        /// <summary>
        /// The value is a string stored and passed on as is, with no index mapping.
        /// </summary>
        public string AnalyticsFormatSelectedValue
        {
            get
            {
                return SettingsService.LoadSettings("IsAnalytics");
            }
            set
            {
                if (AnalyticsFormatSelectedValue != value)
                {
                    SaveAnalyticFormat(value);
                }
            }
        }

        /// <summary>
        /// This setting works the same way as the analytics one.
        /// </summary>
        public string IsMenuVisibleValue
        {
            get
            {
                return SettingsService.LoadSettings("IsMenuVisible");
            }
            set
            {
                if (IsMenuVisibleValue != value)
                {
                    SaveMenuVisiblility(value);
                }
            }
        }

        #endregion Properties

        #region Overrides

        public override string Title => Resources.Settings;

        public override string Help => Resources.HelpSettings;

        #endregion Overrides

        #region Core

        /// <summary>
        /// This amount is formatted under each culture to show a preview beside every currency
        /// option.
        /// </summary>
        protected const double CurrencySampleValue = 1234.50;
        public const string DateFormatSystem = "";

        private CancellationTokenSource cts = new CancellationTokenSource();

        public SettingsViewModel(MasterDetailMainPage page)
            : base(page)
        {
            // The IETF tag, such as "nb-NO", feeds the device date culture detection.
            var systemUI = CultureInfo.CurrentUICulture.IetfLanguageTag;
            
            InitLanguageItems();
            InitCurrencyFormatItems();
            InitDateFormatItems(systemUI);

            ClearCredentialsCommand = new Command(async () =>
            {
                var userChoice = await CommonOperations.ShowConfirmation(Page, string.Empty, Resources.ClearCredentialsConfirmation);
                if (userChoice)
                {
                    // Stored credentials are blanked first, then a LoginPage still on the
                    // navigation stack has its fields and token reset so a return to login shows
                    // empty inputs.
                    LoginViewModel.SaveCredentialsConsideringConfiguration(string.Empty, false);

                    var loginPage = Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.OfType<LoginPage>().FirstOrDefault();
                    if (loginPage != null)
                    {
                        loginPage.LoginViewModel.ClearAdfsToken();
                        loginPage.LoginViewModel.Username = null;
                        loginPage.LoginViewModel.Password = null;
                        loginPage.LoginViewModel.RememberMe = false;
                    }

                    await Page.MainViewModel.Logout();
                }
            });

            ClearCacheCommand = new Command(async () =>
            {
                var userChoice = await CommonOperations.ShowConfirmation(Page, string.Empty, Resources.ClearCacheConfirmation);
                if (userChoice)
                {
                    // The result of DeleteAll decides the path: logout on success, or an error
                    // alert while the user stays logged in.
                    if (LocalLogic.DeleteAll())
                    {
                        await Page.MainViewModel.Logout();
                    } else
                    {
                        await page.DisplayAlert(Resources.Error, Resources.ClearCacheFailed, Resources.Cancel);
                    }
                }
            });
        }

        #endregion Core

        #region Commands

        public ICommand ClearCredentialsCommand { get; set; }

        public ICommand ClearCacheCommand { get; set; }

        #endregion Commands

        #region Methods

        /// <summary>
        /// Runs unawaited. The steps are to save the culture, apply it, fetch the environment info
        /// again with the shared token, yield, and then refresh the login texts.
        /// </summary>
        public async void SaveCurrentCulture(string culture)
        {
            SettingsService.SaveSettings("CurrentCulture", culture);
            LocaleService.CurrentCulture = culture;

            var appInfo = Code.Application.Instance.AppInfo;
            var envSettings = new EnvironmentConfigs();
            await CloudClient.Instance.GetEnvironmentInfo(appInfo, cts.Token);

            await Task.Yield();
            Page.MainViewModel.LoginViewModel.ReassignLoginText();
        }

        public void SaveCurrentCurrencyFormat(string culture)
        {
            SettingsService.SaveSettings("CurrentCurrencyFormat", culture);
            LocaleService.SetCurrencyFormatCulture(culture);
        }

        public void SaveAnalyticFormat(string culture)
        {
            SettingsService.SaveSettings("IsAnalytics", culture);
            LocaleService.SetAnalyticsFormatCulture(culture);
        }

        public void SaveMenuVisiblility(string culture)
        {
            SettingsService.SaveSettings("IsMenuVisible", culture);
            LocaleService.SetMenuVisibility(culture);
        }

        /// <summary>
        /// The culture detected from the device, used for the system date option.
        /// </summary>
        public string DateFormatDevice = "";
        /// <summary>
        /// Set by InitDateFormatItems when the saved date format follows the device.
        /// </summary>
        public bool IsDeviceDateFormat;
        /// <summary>
        /// The empty key, which is the system option, saves the detected device culture as the date
        /// format and blanks CurrentDeviceSettingDateFormat. Any other key, "&lt;default&gt;"
        /// included, is saved under both keys. For example, choosing "" on an "sv-SE" device stores
        /// "sv-SE" and "".
        /// </summary>
        public void SaveCurrentDateFormat(string culture)
        {
            if (string.IsNullOrEmpty(culture))
            {
                culture = DateFormatDevice;

                // Remove the saved device setting if it is a system setting
                SettingsService.SaveSettings("CurrentDeviceSettingDateFormat", "");
            }
            else
            {
                SettingsService.SaveSettings("CurrentDeviceSettingDateFormat", culture);
            }

            SettingsService.SaveSettings("CurrentDateFormat", culture);

            LocaleService.SetDateFormatCulture(culture);
        }

        private void InitLanguageItems()
        {
            LanguageItems = new Dictionary<string, string>
            {
                { "", Resources.SystemLanguage },
                { "en-US", Resources.LanguageEnglish },
                { "nb-NO", Resources.LanguageNorwegian },
                { "sv-SE", Resources.LanguageSwedish }
            };
        }

        private void InitCurrencyFormatItems()
        {
            CurrencyFormatItems = new Dictionary<string, string>
            {
                { "", $"{Resources.CurrencyCloudConfiguration} ({LocaleService.ToCurrencyString(CurrencySampleValue, "")})" },
                { "<system>", $"{Resources.CurrencySystemConfiguration} ({LocaleService.ToCurrencyString(CurrencySampleValue, "<system>")})" },
                { "en-US", $"{Resources.CurrencyFormatEnglish} ({LocaleService.ToCurrencyString(CurrencySampleValue, "en-US")})" },
                { "nb-NO", $"{Resources.CurrencyFormatNorwegian} ({LocaleService.ToCurrencyString(CurrencySampleValue, "nb-NO")})" },
                { "sv-SE", $"{Resources.CurrencyFormatSwedish} ({LocaleService.ToCurrencyString(CurrencySampleValue, "sv-SE")})" }
            };
        }

        /// <summary>
        /// Captured once per view model, so every date preview shows the same moment.
        /// </summary>
        protected readonly DateTime DateSampleValue = DateTime.Now;
        /// <summary>
        /// Maps the device tag to one of three cultures. "nb-NO" contains "-" and matches directly,
        /// while "en-GB" matches none of them and falls back to "en-US". A tag without "-" is
        /// tested as a substring of each culture, so "sv" gives "sv-SE".
        /// </summary>
        private void InitDateFormatItems(string deviceConfiguration)
        {
            if (deviceConfiguration.Contains("-"))
            {
                if (deviceConfiguration.Contains("en-US"))
                {
                    DateFormatDevice = "en-US";
                }
                else if (deviceConfiguration.Contains("nb-NO"))
                {
                    DateFormatDevice = "nb-NO";
                }
                else if (deviceConfiguration.Contains("sv-SE"))
                {
                    DateFormatDevice = "sv-SE";
                }
                else
                {
                    DateFormatDevice = "en-US";
                }
            }
            else
            {
                if ("en-US".Contains(deviceConfiguration))
                {
                    DateFormatDevice = "en-US";
                }
                else if ("nb-NO".Contains(deviceConfiguration))
                {
                    DateFormatDevice = "nb-NO";
                }
                else if ("sv-SE".Contains(deviceConfiguration))
                {
                    DateFormatDevice = "sv-SE";
                }
                else
                {
                    DateFormatDevice = "en-US";
                }
            }


            // On pages 320 wide or narrower, the short label keeps the system option compact.
            var dateSystemConfiguration = Page.Width > 320 ? Resources.DateSystemConfiguration : Resources.DateSystemConfigurationShort;
            // The system entry previews the date in the detected device culture, not in a fixed
            // one.
            DateFormatItems = new Dictionary<string, string>
            {
                { "<default>", Resources.DefaultDateFormat },
                { "", $"{dateSystemConfiguration} ({LocaleService.ToDateString(DateSampleValue, DateFormatDevice)})" },
                { "en-US", $"{Resources.DateFormatEnglish} ({LocaleService.ToDateString(DateSampleValue, "en-US")})" },
                { "nb-NO", $"{Resources.DateFormatNorwegian} ({LocaleService.ToDateString(DateSampleValue, "nb-NO")})" },
                { "sv-SE", $"{Resources.DateFormatSwedish} ({LocaleService.ToDateString(DateSampleValue, "sv-SE")})" },
            };

            var deviceDateFormat = SettingsService.LoadSettings("CurrentDeviceSettingDateFormat");
            // When no device setting is saved, the format is reset to the device culture. That
            // call stores DateFormatDevice in both keys, while deviceDateFormat here keeps the old
            // empty value.
            if (string.IsNullOrEmpty(deviceDateFormat))
            {
                SaveCurrentDateFormat(DateFormatDevice);
            }

            var loadedDateFormat = SettingsService.LoadSettings("CurrentDateFormat");
            // After that reset, the first test holds because the loaded format now equals
            // DateFormatDevice. The second test holds when the saved device setting, the detected
            // culture and the loaded format are all the same, for example all "nb-NO".
            if (string.IsNullOrEmpty(deviceDateFormat) && DateFormatDevice == loadedDateFormat)
            {
                // Device is set to system
                IsDeviceDateFormat = true;
            } else if (!string.IsNullOrEmpty(deviceDateFormat) && deviceDateFormat == DateFormatDevice && deviceDateFormat == loadedDateFormat)
            {
                // Device is set to defult device
                IsDeviceDateFormat = true;
            }
        }

        #endregion Methods
    }
}
