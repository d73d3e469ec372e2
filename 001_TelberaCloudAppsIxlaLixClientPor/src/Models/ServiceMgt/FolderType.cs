namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// What a document box panel lists.
	/// </summary>
	public enum FolderType
	{
		DocBox,
		Folder,
		File
	}
}
