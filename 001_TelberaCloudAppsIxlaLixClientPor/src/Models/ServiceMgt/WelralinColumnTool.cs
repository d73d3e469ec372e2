namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// One tool placed in a row and column of a page layout.
	/// </summary>
	public class WelralinColumnTool
	{
		[Field("ADDOROWID")]
		public long WelralinRowId { get; set; }
		[Field("ADDOCOLUMNID")]
		public long WelralinColumnId { get; set; }
		[Field("ADDOTOOLPROPERTY")]
		public string WelralinToolProperty { get; set; }
		[Field("ADDOTOOL")]
		public IAddoTool WelralinTool { get; set; }
		[Field("ADDOTOOLTYPE")]
		public ToolType WelralinToolType { get; set; }
		/// <summary>
		/// Computed from WelralinToolType, so it always matches the enum and cannot be set.
		/// </summary>
		[Field("ADDOTOOLTYPENAME")]
		public string WelralinToolTypeName
		{
			get
			{
				return WelralinToolType.ToString();
			}
		}
		[ChildResourceField]
		public AddoBackEndItem BackEndItem { get; set; }
	}
}
