using System;
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// A page; it inherits every app and client field through AddoAppItem.
	/// </summary>
	public class AddoPageItem : AddoAppItem
    {
		[Field("ADDOPAGEID")]
		public long AddoPageId { get; set; }
		[Field("ADDOPAGENAME")]
		public string AddoPageName { get; set; }
		[Field("ADDOPAGETITLE")]
		public string AddoPageTitle { get; set; }
		[Field("ADDOPAGETITLE2")]
		public string AddoPageTitle2 { get; set; }
		[Field("ADDOPAGEHELP")]
		public string AddoPageHelp { get; set; }
		/// <summary>
		/// Kept as a byte flag rather than a bool, as the server sends it.
		/// </summary>
		[Field("MAINPAGE")]
		public byte MainPage { get; set; }
		[Field("ADDOPAGETYPE")]
		public PageType AddoPageType { get; set; } = PageType.Regular;
		[Field("BACKENDCODE")]
		public string BackEndCode { get; set; } = string.Empty;
		[ChildResourceField]
		public List<AddoRowTool> Rows { get; set; }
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
		/// Creates Rows on first use; unlike the action helpers, a null row is still added.
		/// </summary>
		public void AddRows(AddoRowTool row)
		{
			if (Rows == null) { Rows = new List<AddoRowTool>(); }
			Rows.Add(row);
		}
	}
}
