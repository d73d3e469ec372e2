/*
 * A page record whose rows are built up through AddRows. Because it derives from WelralinAppItem,
 * each page also carries the app's fields and an inherited Pages list. WelralinRowTool in turn
 * derives from this type.
 */
using System;
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// A page; it inherits every app and client field through WelralinAppItem.
	/// </summary>
	public class WelralinPageItem : WelralinAppItem
    {
		[Field("ADDOPAGEID")]
		public long WelralinPageId { get; set; }
		[Field("ADDOPAGENAME")]
		public string WelralinPageName { get; set; }
		[Field("ADDOPAGETITLE")]
		public string WelralinPageTitle { get; set; }
		[Field("ADDOPAGETITLE2")]
		public string WelralinPageTitle2 { get; set; }
		[Field("ADDOPAGEHELP")]
		public string WelralinPageHelp { get; set; }
		[Field("MAINPAGE")]
		public byte MainPage { get; set; }
		/// <summary>
		/// A page that sets no type counts as Regular.
		/// </summary>
		[Field("ADDOPAGETYPE")]
		public PageType WelralinPageType { get; set; } = PageType.Regular;
		[Field("BACKENDCODE")]
		public string BackEndCode { get; set; } = string.Empty;
		[ChildResourceField]
		public List<WelralinRowTool> Rows { get; set; }
		[Field("DBOPTION")]
		public bool DbOption { get; set; }
		[Field("FONTSIZE")]
		public int FontSize { get; set; }
		[Field("FONTSIZEOPTION")]
		public bool FontSizeOption { get; set; }
		[Field("ISACCESSDENIED")]
		public bool IsAccessDenied { get; set; }
		[Field("PAGEGUIDID")]
		public Nullable<Guid> PageGuidId { get; set; }
		/// <summary>
		/// Creates Rows on the first call, so a row can be added while the list is still null; each
		/// call appends, with no check for null or duplicate rows.
		/// </summary>
		public void AddRows(WelralinRowTool row)
		{
			if (Rows == null) { Rows = new List<WelralinRowTool>(); }
			Rows.Add(row);
		}
	}
}
