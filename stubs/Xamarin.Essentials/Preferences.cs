// Stand-in for Xamarin.Essentials' Preferences, which throw on net10.0: the values are kept in a JSON
// file in the user's local application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Values kept across starts of the app, by key.
    /// </summary>
    public static class Preferences
    {
        static readonly object Lock = new object();

        /// <summary>
        /// The file of the values; by default preferences.json in the program's folder under the
        /// user's local application data.
        /// </summary>
        public static string FilePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            AppDomain.CurrentDomain.FriendlyName, "preferences.json");

        public static string Get(string key, string defaultValue)
        {
            lock (Lock)
            {
                return Read().TryGetValue(key, out var value) ? value : defaultValue;
            }
        }

        public static void Set(string key, string value)
        {
            lock (Lock)
            {
                var values = Read();
                values[key] = value;
                Write(values);
            }
        }

        public static void Remove(string key)
        {
            lock (Lock)
            {
                var values = Read();
                if (values.Remove(key))
                {
                    Write(values);
                }
            }
        }

        static Dictionary<string, string> Read() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        static void Write(Dictionary<string, string> values)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }
}
