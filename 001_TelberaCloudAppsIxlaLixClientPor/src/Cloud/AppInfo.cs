/*
 * Plain session info: cloud server, system id, user name, version, presentation object names,
 * per-application versions, and the theme's name and numeric version.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	public class AppInfo
	{
		public string CloudServer { get; set; }
		public string SystemId { get; set; }
		public string UserName { get; set; }
		public string VersionNumber { get; set; }
		public List<string> PresentaionObjects { get; set; }
		public List<AppVersionInfo> AppVersions { get; set; }
		public long ThemeVersionNumber { get; set; }
		public string ThemeName { get; set; }
	}
}
