/*
 * An app record whose properties are tagged with their field names, holding its pages as a child
 * list; WelralinPageItem, and through it WelralinRowTool, derive from it and carry these fields.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class WelralinAppItem : ClientItem
    {
		[Field("ADDOAPPID")]
		public int WelralinAppId { get; set; }
		[Field("ADDOAPPNAME")]
		public string WelralinAppName { get; set; }
		[Field("ADDOAPPSORT")]
		public short WelralinAppSort { get; set; }
		[Field("MAINPAGEFONTSIZE")]
		public int MainPageFontSize { get; set; }
		[Field("AddoAPPMAINPAGETITLE")]
		public string WelralinAppMainPageTitle { get; set; }
		[Field("APPGUIDID")]
		public string AppGuidId { get; set; }
		[ChildResourceField]
		public List<WelralinPageItem> Pages { get; set; }
		[Field("PARENTID")]
		public int? ParentId { get; set; }
		/// <summary>
		/// Starts as "Default" when nothing sets it.
		/// </summary>
		[Field("IFSUSERGROUPCODE")]
		public string IFSUserGroupCode { get; set; } = "Default";
	}
}
