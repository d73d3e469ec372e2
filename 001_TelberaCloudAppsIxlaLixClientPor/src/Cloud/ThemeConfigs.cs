namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	/// <summary>
	/// An environment's theme; NeedUpdate says whether it is newer than the client's copy.
	/// </summary>
	public class ThemeConfigs
	{
		public bool IsSuccess { get; set; }
		public string Message { get; set; }
		public bool IsServiceModeOn { get; set; }
		public bool NeedUpdate { get; set; }
		public string SystemId { get; set; }
		public string ThemeName { get; set; }
		public long ThemeVersionNumber { get; set; }
		public string ThemeXMLDefinition { get; set; }
	}
}
