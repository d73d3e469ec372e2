using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Page definition.
    /// </summary>
    public class AddoPageItem
    {
        /// <summary>
        /// Unique identifier for the page item
        /// </summary>
        public long AddoPageId { get; set; }
        /// <summary>
        /// Unique identifier for the app to which this page belongs
        /// </summary>
        public Guid AddoAppId { get; set; }
        /// <summary>
        /// The name of the page as defined by Application designer
        /// </summary>
        public string AddoPageName { get; set; }
        /// <summary>
        /// Optional page title (if not provided this will be the same as the page name)
        /// </summary>
        public string AddoPageTitle { get; set; }
        /// <summary>
        /// Optional page title2 (if not provided this will be the same as the page name)
        /// </summary>
        public string AddoPageTitle2 { get; set; }
        /// <summary>
        /// Optional page help message
        /// </summary>
        public string AddoPageHelp { get; set; }
        /// <summary>
        /// Optional page type
        /// </summary>
        public PageType AddoPageType { get; set; } = PageType.TypeQuestions;

        /// <summary>
        /// If true then this is the entry-point to the application
        /// </summary>
        public bool IsMainPage { get; set; }

        /// <summary>
        /// Option to identify that when the item is saved to a
        /// database that the primary key value for the inserted item
        /// must be retrieved an used to replace the value currently
        /// in the user interface element page
        /// </summary>
        public short DbOption { get; set; }

        /// <summary>
        /// Option to identify that page-type is multiple(grid/list)
        /// </summary>
        public bool MultipleOption { get; set; }

        /// <summary>
        /// Optional value to determine if the Page can be accesed for mobility
        /// </summary>
        public bool IsAccessDenied { get; set; }
        /// <summary>
        /// Optional value for the page user actions
        /// </summary>
        public string BackEndCode { get; set; } = string.Empty;
        /// <summary>
        /// This property is used by the page behavior to uniquely identify the page in the current app
        /// </summary>
        public string PageGuidId { get; set; }
        /// <summary>
        /// Captures page title properties in element format
        /// </summary>
        public string PageJsonProperties { get; set; }

        /// <summary>
        /// Gets the deserialized version of json string of the page properties available in the app
        /// </summary>
        public PagePropeties PagePropeties
        {
            // Deserializes the JSON again on every read, so changes to the returned object are
            // lost unless PageJsonProperties is written back.
            get
            {
                // A null or empty JSON string gives a default PagePropeties instead of a null
                // result.
                if (string.IsNullOrEmpty(PageJsonProperties))
                {
                    return new PagePropeties();
                }

                // Malformed JSON throws from here; a JSON "null" literal returns null.
                return JsonConvert.DeserializeObject<PagePropeties>(PageJsonProperties);
            }
        }

        /// <summary>
        /// Zero means unset; the getter turns it into the default size.
        /// </summary>
        private double _fontSize = 0;
        /// <summary>
        /// Captures font size value
        /// </summary>
        public double FontSize { get => _fontSize > 0 ? _fontSize : 14.0f; set => _fontSize = value; }

        public bool FontSizeOption { get; set; }

        /// <summary>
        /// Rows is not filled from this JSON anywhere in this class.
        /// </summary>
        public string JsonRows { get; set; }

        public List<AddoRowTool> Rows { get; set; }

        /// <summary>
        /// Rows starts null, so callers must expect null until the first call here creates the
        /// list.
        /// </summary>
        public void AddRows(AddoRowTool row)
        {
            Rows = (Rows == null ? new List<AddoRowTool>() : Rows);
            Rows.Add(row);
        }
    }   


}   
