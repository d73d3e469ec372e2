using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Telbera.Common.Code
{
    /// <summary>
    /// The app's saved settings: string values by key, kept in one JSON file in the user's local
    /// application data folder. A key never saved reads as null from the instance and as an empty
    /// string from the static LoadSettings.
    /// </summary>
    public class SettingsService
    {
        private readonly object fileLock = new object();
        private readonly string filePath;

        /// <summary>
        /// The store that both the instance and the static members use.
        /// </summary>
        public static SettingsService Instance { get; set; } = new SettingsService(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            AppDomain.CurrentDomain.FriendlyName, "settings.json"));

        public SettingsService(string filePath)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// The version of the operating system the app runs on.
        /// </summary>
        public string OsVersion => Environment.OSVersion.Version.ToString();

        /// <summary>
        /// Returns every asked key, with null for those never saved.
        /// </summary>
        public Dictionary<string, string> LoadSettings(params string[] keys)
        {
            var settings = Read();
            return keys.Distinct().ToDictionary(k => k, k => settings.TryGetValue(k, out var value) ? value : null);
        }

        /// <summary>
        /// Saves the given keys; the others keep their values.
        /// </summary>
        public void SaveSettings(Dictionary<string, string> keyValues)
        {
            lock (fileLock)
            {
                var settings = Read();
                foreach (var keyValue in keyValues)
                {
                    settings[keyValue.Key] = keyValue.Value;
                }

                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                File.WriteAllText(filePath, JsonConvert.SerializeObject(settings, Formatting.Indented));
            }
        }

        /// <summary>
        /// The key's value, or an empty string when it was never saved.
        /// </summary>
        public static string LoadSettings(string key)
        {
            return Instance.LoadSettings(new[] { key })[key] ?? string.Empty;
        }

        public static void SaveSettings(string key, string value)
        {
            Instance.SaveSettings(new Dictionary<string, string> { { key, value } });
        }

        private Dictionary<string, string> Read()
        {
            lock (fileLock)
            {
                return File.Exists(filePath)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(filePath)) ?? new Dictionary<string, string>()
                    : new Dictionary<string, string>();
            }
        }
    }
}
