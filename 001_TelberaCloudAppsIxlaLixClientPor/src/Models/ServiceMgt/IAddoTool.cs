namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// A configurable form tool: its name and whether it is shown.
	/// </summary>
	public interface IAddoTool
	{
		string ToolName { get; set; }
		bool Visibility { get; set; }
	}
}
