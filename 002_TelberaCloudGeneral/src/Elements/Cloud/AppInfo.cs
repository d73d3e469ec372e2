/*
 * Data holder for one system and user: a version number, presentation object names, version
 * entries per application, and the theme's name and version number.
 */
using System.Collections.Generic;
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Cloud
{
    public class AppInfo
    {
        public string SystemId { get; set; }
        public string UserName { get; set; }
        public string VersionNumber { get; set; }
        public List<string> PresentaionObjects { get; set; }
        public List<AppVersionInfo> AppVersions { get; set; }
        public long ThemeVersionNumber { get; set; }
        public string ThemeName { get; set; }
    }
}
