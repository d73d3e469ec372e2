/*
 * Sets up the settings screen from a SettingsViewModel built around the given master-detail page.
 * On iOS it sets fonts to 15, then fills the three pickers from the view model's item collections.
 * Empty stored values switch the analytics and menu toggles on before the view model becomes the
 * binding context.
 */
using Telbera.MobileAction.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage
    {
        public SettingsPage(MasterDetailMainPage page)
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.iOS)
            {
                Language.FontSize = 15;
                CurrencyFormat.FontSize = 15;
                DateFormat.FontSize = 15;
                lblAnalytics.FontSize = 15;
                lblCurrency.FontSize = 15;
                lblDateFormat.FontSize = 15;
                lblLanguage.FontSize = 15;
                btnClearConfigs.FontSize = 15;
                btnClearCredentials.FontSize = 15;

            }

            var viewmodel = new SettingsViewModel(page);

            // Each picker gets only the Value of each entry, in the order the view model
            // enumerates them.
            foreach (var language in viewmodel.LanguageItems)
            {
                Language.Items.Add(language.Value);
            }

            foreach (var currency in viewmodel.CurrencyFormatItems)
            {
                CurrencyFormat.Items.Add(currency.Value);
            }

            foreach (var date in viewmodel.DateFormatItems)
            {
                DateFormat.Items.Add(date.Value);
            }

            // Only an exactly empty string counts here, while the menu check below also treats
            // null as unset.
            if (viewmodel.AnalyticsFormatSelectedValue == "")
            {
                IsAnalyticsStatus.IsToggled = true;
            }

            if (string.IsNullOrEmpty(viewmodel.IsMenuVisibleValue))
            {
                IsMenuVisible.IsToggled = true;
            }


            BindingContext = viewmodel;

            if (viewmodel.IsDeviceDateFormat)
            {
                // Index 1 is the second entry added from DateFormatItems above.
                DateFormat.SelectedIndex = 1;
            }
        }
    }
}
