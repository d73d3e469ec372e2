namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// How a file explorer panel finds its folders and files.
	/// </summary>
	public enum FolderExplorerType
	{
		ExplorerPage,
		ExplorerLogic,
		Conditional,
		TopLevel,
		ShowFileItem
	}
}
