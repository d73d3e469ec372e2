// Stand-in for Xam.Plugin.DeviceInfo (CrossDeviceInfo), which is not served: the values are this
// machine's own.
using System;
using System.IO;

namespace Plugin.DeviceInfo
{
    /// <summary>
    /// Information about this device.
    /// </summary>
    public static class CrossDeviceInfo
    {
        public static DeviceInfoImplementation Current { get; } = new DeviceInfoImplementation();
    }

    /// <summary>
    /// This machine's values.
    /// </summary>
    public class DeviceInfoImplementation
    {
        readonly Lazy<string> id = new Lazy<string>(ReadId);

        /// <summary>
        /// The device's id: made once and kept in the user's local application data.
        /// </summary>
        public string Id => id.Value;

        static string ReadId()
        {
            var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Plugin.DeviceInfo", "id");
            if (!File.Exists(file))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, Guid.NewGuid().ToString("N"));
            }
            return File.ReadAllText(file);
        }
    }
}
