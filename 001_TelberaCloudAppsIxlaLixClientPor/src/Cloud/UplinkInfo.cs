namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	/// <summary>
	/// The back end an environment is connected to.
	/// </summary>
	public class UplinkInfo
	{
		public string IFSVersion { get; set; }
		public string DatabaseUrl { get; set; }
		public string ConnectionType { get; set; }
	}
}
