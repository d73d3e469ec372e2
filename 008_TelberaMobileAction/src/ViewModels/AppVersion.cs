using System.Linq;

namespace Telbera.MobileAction.Code.AppVersion
{
    /// <summary>
    /// A dotted version number, such as a cloud's version "2.9.1".
    /// </summary>
    public class VersionInfo
    {
        public int Major { get; set; }

        public int Feature { get; set; }

        public int Revision { get; set; }
    }

    /// <summary>
    /// Reads and compares version numbers.
    /// </summary>
    public static class AppVersion
    {
        /// <summary>
        /// Parts that are missing or not numbers read as 0.
        /// </summary>
        public static VersionInfo GetVersionInfo(string version)
        {
            var parts = (version ?? string.Empty).Split('.').Select(p => int.TryParse(p, out var number) ? number : 0).ToArray();
            return new VersionInfo
            {
                Major = parts.ElementAtOrDefault(0),
                Feature = parts.ElementAtOrDefault(1),
                Revision = parts.ElementAtOrDefault(2)
            };
        }

        /// <summary>
        /// Whether version is higher than than.
        /// </summary>
        public static bool IsRevisionHigherVersion(VersionInfo version, VersionInfo than)
        {
            return (version.Major, version.Feature, version.Revision).CompareTo((than.Major, than.Feature, than.Revision)) > 0;
        }
    }

    /// <summary>
    /// The version of this app, as it reports itself to the cloud.
    /// </summary>
    public static class MobileActionVersion
    {
        public static string VersionNumber => Code.CloudClient.Instance.AppVersion;
    }
}
