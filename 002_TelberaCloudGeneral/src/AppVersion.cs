using System;

namespace Telbera.Cloud.General
{
    /// <summary>
    /// A version in four parts: Major.Feature.Tools.Theme.
    /// </summary>
    public class VersionInfo
    {
        public int Major { get; set; }
        public int Feature { get; set; }
        public int Tools { get; set; }
        public int Theme { get; set; }

        public string VersionNumber => Major + "." + Feature + "." + Tools + "." + Theme;
    }

    /// <summary>
    /// The version of this service and the comparisons between versions.
    /// </summary>
    public static class AppVersion
    {
        /// <summary>
        /// The version of this cloud service and of the database it sets up.
        /// </summary>
        public static VersionInfo MobileActionVersion => new VersionInfo { Major = 3, Feature = 0, Tools = 5, Theme = 1 };

        public static VersionInfo DefaultVersionInfo => MobileActionVersion;

        /// <summary>
        /// The version of a database that holds no version yet.
        /// </summary>
        public static VersionInfo PreviousVersion => new VersionInfo();

        /// <summary>
        /// Parses "Major.Feature.Tools.Theme"; missing or unreadable parts are 0. No text gives the
        /// default version.
        /// </summary>
        public static VersionInfo GetVersionInfo(string versionNumber = null)
        {
            if (string.IsNullOrWhiteSpace(versionNumber))
            {
                return DefaultVersionInfo;
            }

            var parts = versionNumber.Trim().Split('.');
            int Part(int index) => index < parts.Length && int.TryParse(parts[index], out var value) ? value : 0;
            return new VersionInfo { Major = Part(0), Feature = Part(1), Tools = Part(2), Theme = Part(3) };
        }

        /// <summary>
        /// True when version is above current in Major, then Feature, then Tools.
        /// </summary>
        public static bool IsRevisionHigherVersion(VersionInfo version, VersionInfo current)
        {
            if (version.Major != current.Major)
            {
                return version.Major > current.Major;
            }

            if (version.Feature != current.Feature)
            {
                return version.Feature > current.Feature;
            }

            return version.Tools > current.Tools;
        }

        public static bool IsThemeHigherVersion(VersionInfo version, VersionInfo current)
        {
            return version.Theme > current.Theme;
        }

        public static bool IsPreviousVersion(VersionInfo version)
        {
            return version.VersionNumber == PreviousVersion.VersionNumber;
        }
    }
}
