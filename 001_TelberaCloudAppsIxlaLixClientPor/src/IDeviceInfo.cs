namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	/// <summary>
	/// Marks a resource that is kept on the device.
	/// </summary>
	public interface IDeviceInfo
	{
	}
}
