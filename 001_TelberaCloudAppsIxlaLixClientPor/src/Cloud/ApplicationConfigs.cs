/*
 * Plain application configuration holding a numeric id, an optional Guid, name, font size, main
 * page title and optional Guid, sort order, optional parent id, version and a PageConfigs list.
 * The nullable members may be left unset.
 */
using System;
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	public class ApplicationConfigs
	{
		public long ApplicationId { get; set; }
		public Nullable<Guid> AppGuidId { get; set; }
		public string ApplicationName { get; set; }
		public int FontSize { get; set; }
		public string MainPageTitle { get; set; }
		public short AppsSort { get; set; }
		public Nullable<Guid> MainPage { get; set; }
		public Nullable<long> ParentId { get; set; }
		public long AppVersion { get; set; }
		public List<PageConfigs> Pages { get; set; }
		public string PageTitleAlignment { get; set; }
		public bool AllowPageAccessOnly { get; set; }
	}
}
