/*
 * Holds one page of an app configuration as the cloud sends it; its layout is read as page, then
 * Rows, then each row's Columns.
 */
using System;
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	/// <summary>
	/// A page of an app configuration with its rows.
	/// </summary>
	public class PageConfigs
	{
		public long PageId { get; set; }
		public Guid PageGuidId { get; set; }
		public Guid ApplicationId { get; set; }
		public string PageName { get; set; }
		public string PageTitle { get; set; }
		public string PageTitle2 { get; set; }
		public string PageHelp { get; set; }
		public string BackendCode { get; set; }
		public bool MainPage { get; set; }
		public short DbOption { get; set; }
		public string PageTypeName { get; set; }
		public bool FontSizeOption { get; set; }
		public double FontSize { get; set; }
		public string PageJsonProperties { get; set; }
		public bool IsAccessDenied { get; set; }
		/// <summary>
		/// Stays null when the JSON has no rows, so check it before iterating.
		/// </summary>
		public List<RowConfigs> Rows { get; set; }
	}
}
