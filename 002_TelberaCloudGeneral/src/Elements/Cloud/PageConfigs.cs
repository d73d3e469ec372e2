using System;
using System.Collections.Generic;

namespace Telbera.Cloud.General.Elements.Cloud
{
    /// <summary>
    /// One page of an application sent to the client, with its rows.
    /// </summary>
    public class PageConfigs
    {
        public Guid? ApplicationId { get; set; }
        public long PageId { get; set; }
        public Guid PageGuidId { get; set; }
        public string PageName { get; set; }
        public string PageTypeName { get; set; }
        public string PageTitle { get; set; }
        public string PageTitle2 { get; set; }
        public string PageHelp { get; set; }
        public string BackendCode { get; set; }
        public short DbOption { get; set; }
        public bool MainPage { get; set; }
        public int FontSize { get; set; }
        public bool FontSizeOption { get; set; }
        public bool IsAccessDenied { get; set; }
        public string PageJsonProperties { get; set; }
        public List<RowConfigs> Rows { get; set; }
    }
}
