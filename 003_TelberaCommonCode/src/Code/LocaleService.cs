using System;
using System.Globalization;
using Microsoft.AppCenter.Analytics;

namespace Telbera.Common.Code
{
    /// <summary>
    /// The user's language, date and currency formats, analytics and menu choices, kept through
    /// SettingsService. A format is a culture name; "" for currency is the app's language,
    /// "&lt;system&gt;" the device's culture, and "" or "&lt;default&gt;" for dates the MM/dd/yyyy format.
    /// </summary>
    public static class LocaleService
    {
        private const string SystemFormat = "<system>";
        private const string DefaultFormat = "<default>";

        /// <summary>
        /// The app's language; "" follows the device. Setting it switches the texts' language.
        /// </summary>
        public static string CurrentCulture
        {
            get => SettingsService.LoadSettings("CurrentCulture");
            set
            {
                SettingsService.SaveSettings("CurrentCulture", value);
                CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo(GetCurrentCultureName());
            }
        }

        /// <summary>
        /// The chosen language's culture name, or the device's when none is chosen.
        /// </summary>
        public static string GetCurrentCultureName()
        {
            var culture = CurrentCulture;
            return string.IsNullOrEmpty(culture) ? CultureInfo.CurrentCulture.Name : culture;
        }

        /// <summary>
        /// The date in the given format, or in the saved date format when none is given.
        /// </summary>
        public static string ToDateString(DateTime date, string format = null)
        {
            format = format ?? SettingsService.LoadSettings("CurrentDateFormat");
            var culture = string.IsNullOrEmpty(format) || format == DefaultFormat ? CultureInfo.InvariantCulture : new CultureInfo(format);
            return date.ToString("d", culture);
        }

        /// <summary>
        /// The amount with two decimals and grouped thousands in the given format, or in the saved
        /// currency format when none is given.
        /// </summary>
        public static string ToCurrencyString(double value, string format = null)
        {
            format = format ?? SettingsService.LoadSettings("CurrentCurrencyFormat");
            var culture = format == SystemFormat ? CultureInfo.CurrentCulture
                : new CultureInfo(string.IsNullOrEmpty(format) ? GetCurrentCultureName() : format);
            return value.ToString("N2", culture);
        }

        public static void SetDateFormatCulture(string format)
        {
            SettingsService.SaveSettings("CurrentDateFormat", format);
        }

        public static void SetCurrencyFormatCulture(string format)
        {
            SettingsService.SaveSettings("CurrentCurrencyFormat", format);
        }

        /// <summary>
        /// Turns usage analytics on or off; an empty value counts as on.
        /// </summary>
        public static void SetAnalyticsFormatCulture(string isAnalytics)
        {
            SettingsService.SaveSettings("IsAnalytics", isAnalytics);
            Analytics.SetEnabledAsync(string.IsNullOrEmpty(isAnalytics) || Convert.ToBoolean(isAnalytics));
        }

        public static void SetMenuVisibility(string isMenuVisible)
        {
            SettingsService.SaveSettings("IsMenuVisible", isMenuVisible);
        }
    }
}
