using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// An app definition; it inherits the client fields from ClientItem.
	/// </summary>
	public class AddoAppItem : ClientItem
    {
		[Field("ADDOAPPID")]
		public int AddoAppId { get; set; }
		[Field("ADDOAPPNAME")]
		public string AddoAppName { get; set; }
		[Field("ADDOAPPSORT")]
		public short AddoAppSort { get; set; }
		[Field("MAINPAGEFONTSIZE")]
		public int MainPageFontSize { get; set; }
		[Field("AddoAPPMAINPAGETITLE")]
		public string AddoAppMainPageTitle { get; set; }
		[Field("APPGUIDID")]
		public string AppGuidId { get; set; }
		[ChildResourceField]
		public List<AddoPageItem> Pages { get; set; }
		/// <summary>
		/// Null for a top-level app.
		/// </summary>
		[Field("PARENTID")]
		public int? ParentId { get; set; }
		/// <summary>
		/// "Default" applies when the server sends no group code.
		/// </summary>
		[Field("IFSUSERGROUPCODE")]
		public string IFSUserGroupCode { get; set; } = "Default";
	}
}
