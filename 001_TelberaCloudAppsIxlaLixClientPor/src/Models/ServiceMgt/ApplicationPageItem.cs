/*
 * Page record that derives from ApplicationItem, so each page also carries every application
 * field, including its own Pages list. It adds the page id, name, titles and help, a child list of
 * row tools, one back-end item and several flags.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class ApplicationPageItem : ApplicationItem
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
		[ChildResourceField]
		public List<WelralinRowTool> Rows { get; set; }
		[Field("BACKENDITEM")]
		public AddoBackEndItem BackEndItems { get; set; }
		[Field("DBOPTION")]
		public bool DbOption { get; set; }
		[Field("MAINPAGE")]
		public byte MainPage { get; set; }
		[Field("FONTSIZEOPTION")]
		public bool FontSizeOption { get; set; }
		/// <summary>
		/// A new page starts as Regular with an empty back-end code. PageActive (byte 1) and
		/// IsPageActive (true) are separate fields, and nothing here keeps them in step.
		/// </summary>
		[Field("ADDOPAGETYPE")]
		public PageType AddoPageType { get; set; } = PageType.Regular;
		[Field("BACKENDCODE")]
		public string BackEndCode { get; set; } = string.Empty;
		[Field("PAGEACTIVE")]
		public byte PageActive { get; set; } = 1;
		[Field("ISPAGEACTIVE")]
		public bool IsPageActive { get; set; } = true;
    }
}
