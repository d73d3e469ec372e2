namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// Which copy of a document a file button opens: any, the view copy or the original.
	/// </summary>
	public enum IFSViewType
	{
		Any,
		View,
		Original
	}
}
