namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// Whether a document box entry is a file or a folder.
	/// </summary>
	public enum DocBoxDataType
	{
		File,
		Folder
	}
}
