namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	/// <summary>
	/// Marks a resource that goes through an approval flow.
	/// </summary>
	public interface IApprovalItem
	{
	}
}
