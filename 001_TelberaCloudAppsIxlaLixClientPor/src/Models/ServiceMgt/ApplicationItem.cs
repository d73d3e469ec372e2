/*
 * Application record tagged with Field attributes. It holds an int id, an optional Guid, the name,
 * font size, main page title and sort, the main page as a string, and a child list of pages.
 */
using System;
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class ApplicationItem
	{
		[Field("ID")]
		public int Id { get; set; }
		[Field("APPGUIDID")]
		public Nullable<Guid> AppGuidId { get; set; }
		[Field("APPLICATIONNAME")]
		public string ApplicationName { get; set; }
		[Field("FONTSIZE")]
		public int FontSize { get; set; }
		[Field("ADDOAPPMAINPAGETITLE")]
		public string AddoAppMainPageTitle { get; set; }
		[Field("ADDOAPPSORT")]
		public short AddoAppSort { get; set; }
		[Field("APPMAINPAGE")]
		public string AppMainPage { get; set; }
		[ChildResourceField]
		public List<ApplicationPageItem> Pages { get; set; }
		[Field("ISACTIVE")]
		public bool isActive { get; set; }
		/// <summary>
		/// Starts as the text Default, so it is non-null unless it is assigned.
		/// </summary>
		[Field("IFSUSERGROUPCODE")]
		public string IFSUserGroupCode { get; set; } = "Default";
	}
}
