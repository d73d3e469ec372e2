namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	/// <summary>
	/// A status reported by the cloud for a resource.
	/// </summary>
	public class CloudStatusResource
	{
	}
}
