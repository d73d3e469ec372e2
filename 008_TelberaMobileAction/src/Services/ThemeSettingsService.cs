using Xamarin.Essentials;

namespace Telbera.MobileAction.Services
{
    /// <summary>
    /// A thin wrapper over Preferences, so values persist across app restarts. The lock
    /// ensures concurrent first access creates only one instance.
    /// </summary>
    public class ThemeSettingsService
    {
        private static ThemeSettingsService _instance;
        private static readonly object _lock = new object();

        public static ThemeSettingsService Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        _instance = new ThemeSettingsService();
                    }

                    return _instance;
                }
            }
        }

        private ThemeSettingsService()
        {
        }

        public void SaveSetting(string key, string value)
        {
            Preferences.Set(key, value);
        }

        /// <summary>
        /// Returns defaultValue, which is null unless given, when the key is absent.
        /// </summary>
        public string GetSetting(string key, string defaultValue = null)
        {
            return Preferences.Get(key, defaultValue);
        }

        public void RemoveSetting(string key)
        {
            Preferences.Remove(key);
        }
    }
}
