namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	/// <summary>
	/// Outcome of the last cloud call and whether the cloud is in service mode.
	/// </summary>
	public class ServiceModeStatus
	{
		public bool IsSuccess { get; set; }
		public string Message { get; set; }
		public bool IsServiceModeOn { get; set; }
	}
}
