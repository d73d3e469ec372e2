/*
 * Carries the environment reply that CloudClient.GetEnvironmentInfo reads from the cloud's JSON:
 * the environment's settings plus its lists of apps, app versions and user documents. Newtonsoft
 * fills the object by deserialization, so any property the reply leaves out keeps its default:
 * null for strings and lists, false or 0 for the rest, and true for IsSuccess.
 */
using System.Collections.Generic;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	/// <summary>
	/// Environment-wide settings with the apps the client must add, update or remove.
	/// </summary>
	public class EnvironmentConfigs
	{
		/// <summary>
		/// Starts true, so a reply without this field reads as success; a failed call yields no
		/// object at all, because SendAsync then returns null.
		/// </summary>
		public bool IsSuccess { get; set; } = true;
		public int EnvironmentId { get; set; }
		public string SystemId { get; set; }
		public string CustomerName { get; set; }
		public string IFSVersion { get; set; }
		public string FontName { get; set; }
		public bool HideSSO { get; set; }
		public string AppOwner { get; set; }
		public bool HideSettings { get; set; }
		public string MainTitle { get; set; }
		public bool IsServiceMode { get; set; }
		public string ServiceModeMessage { get; set; }
		public int MenuFontSize { get; set; }
		public short IsEnvironmentActive { get; set; }
		public string DatabaseVersion { get; set; }
		public string CloudVersion { get; set; }
		public List<string> PresentaionObjects { get; set; }
		public List<ApplicationConfigs> Applications { get; set; }
		public List<AppVersionInfo> AppVersions { get; set; }
		public List<UserDocument> UserDocuments { get; set; }
		public string XMLTheme { get; set; }
		public ReturnValue ReturnValue { get; set; }
		public bool LandscapeModeMenuVisible { get; set; }
		public string ReturnMessage { get; set; }
		public int CustomerId { get; set; }
		public string LanguageCode { get; set; }
		public long LanguageVersion { get; set; }
		public UplinkInfo UplinkInfo { get; set; }
		public string AuthType { get; set; }
		public string AuthProperties { get; set; }
	}
}
