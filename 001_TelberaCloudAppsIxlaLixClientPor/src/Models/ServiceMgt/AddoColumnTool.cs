namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// One tool placed in a row and column of a page layout.
	/// </summary>
	public class AddoColumnTool
	{
		[Field("ADDOROWID")]
		public long AddoRowId { get; set; }
		[Field("ADDOCOLUMNID")]
		public long AddoColumnId { get; set; }
		[Field("ADDOTOOLPROPERTY")]
		public string AddoToolProperty { get; set; }
		[Field("ADDOTOOL")]
		public IAddoTool AddoTool { get; set; }
		[Field("ADDOTOOLTYPE")]
		public ToolType AddoToolType { get; set; }
		/// <summary>
		/// Computed from AddoToolType, so it always matches the enum and cannot be set.
		/// </summary>
		[Field("ADDOTOOLTYPENAME")]
		public string AddoToolTypeName
		{
			get
			{
				return AddoToolType.ToString();
			}
		}
		[ChildResourceField]
		public AddoBackEndItem BackEndItem { get; set; }
	}
}
