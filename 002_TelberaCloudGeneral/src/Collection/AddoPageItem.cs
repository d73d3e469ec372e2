/*
 * Holds one page's settings as plain settable properties, adding its name, titles, type, back-end
 * code and rows to the fields inherited from AddoAppItem.
 */
using System.Collections.Generic;
using Telbera.Cloud.General.Collection.Forms;

namespace Telbera.Cloud.General.Collection
{
    /// <summary>
    /// A page of an app with its rows; it carries the app's fields through AddoAppItem.
    /// </summary>
    public class AddoPageItem : AddoAppItem
    {
        public long AddoPageId { get; set; }
        public string AddoPageName { get; set; }
        public string AddoPageTitle { get; set; }
        public string AddoPageTitle2 { get; set; }
        public string AddoPageHelp { get; set; }
        /// <summary>
        /// Defaults to PageType.Regular when no type is set.
        /// </summary>
        public PageType AddoPageType { get; set; } = PageType.Regular;
        public byte MainPage { get; set; }
        public byte PageActive { get; set; }
        public bool IsPageActive { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, unlike the other string properties.
        /// </summary>
        public string BackEndCode { get; set; } = string.Empty;
        public AddoBackEndItem BackEndItems { get; set; }
        public bool DbOption { get; set; }
        public int FontSize { get; set; }
        public bool FontSizeOption { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned, as IFSGroups does; check before
        /// iterating.
        /// </summary>
        public List<AddoRowTool> Rows { get; set; }
        public List<string> IFSGroups { get; set; }
        public ReturnValue ActionReturn { get; set; }
    }
}
