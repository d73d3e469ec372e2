/*
 * Local entity for one page of an app, keyed by AddoPageId and tied to its AddoAppItem; page
 * settings are held as JSON text and turned into an object on each read.
 */
using System;
using System.Collections.Generic;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Newtonsoft.Json;

namespace Telbera.MobileAction.DataModels.LocalEntity
{
    public class AddoPageItem
    {
        public long AddoPageId { get; set; }
        /// <summary>
        /// Guid foreign key to AddoAppItem.AppGuidId; deleting the app cascades to its pages.
        /// </summary>
        public Guid AddoAppId { get; set; }
        public string AddoPageName { get; set; }
        public string AddoPageTitle { get; set; }
        public string? AddoPageTitle2 { get; set; }
        /// <summary>
        /// AppsContext stores this enum by member name; new pages start as DataQuery.
        /// </summary>
        public PageType AddoPageType { get; set; } = PageType.DataQuery;
        public string? AddoPageHelp { get; set; }
        public bool IsMainPage { get; set; }
        public string BackEndCode { get; set; } = string.Empty;
        public short DbOption { get; set; }
        public bool MultipleOption { get; set; }
        public bool IsAccessDenied { get; set; }
        public string PageGuidId { get; set; }
        public string? PageJsonProperties { get; set; }
        /// <summary>
        /// Deserialized afresh on every read, so edits to the returned object are not kept; null or
        /// empty JSON yields a default PagePropeties.
        /// </summary>
        public PagePropeties PagePropeties
        {
            get
            {
                if(string.IsNullOrEmpty(this.PageJsonProperties))
                    return new PagePropeties();
                
                return JsonConvert.DeserializeObject<PagePropeties>(this.PageJsonProperties);
            }
        }
        double _fontSize;
        /// <summary>
        /// Zero or negative values fall back to 14: a stored 0 reads as 14, while 16 reads as 16.
        /// </summary>
        public double FontSize
        {
            get {
                if (_fontSize > 0)
                    return _fontSize;

                return 14;
                }
            set { _fontSize = value;}
        }
        public bool FontSizeOption { get; set; }
        public string? JsonRows {get; set;}
        public List<AddoRowTool> Rows {get; set;}

        public AddoAppItem AddoAppItem {get; set;}
    }
}
