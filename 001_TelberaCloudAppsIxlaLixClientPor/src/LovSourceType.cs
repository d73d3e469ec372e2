namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	/// <summary>
	/// Where a list of values comes from.
	/// </summary>
	public enum LovSourceType
	{
	}
}
