/*
 * Local entity for one app definition, keyed by AppGuidId in AppsContext, belonging to one
 * EnvironmentModel and owning its pages.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DataModels.LocalEntity
{
    public class AddoAppItem
    {
        public Guid AppGuidId { get; set; }
        public long AddoAppId { get; set; }
        public string AddoAppName { get; set; } = string.Empty;
        /// <summary>
        /// Foreign key to EnvironmentModel.Id; deleting that environment cascades to this app.
        /// </summary>
        public Guid EnvironmentId { get; set; }
        public short AddoAppSort { get; set; }
        public bool? HideApp { get; set; } = false;
        public int MainPageFontSize { get; set; }
        public long? ParentId { get; set; }
        public string? AddoAppMainPageTitle { get; set; }
        public long AppVersion { get; set; }
        public bool? AllowPageAccessOnly { get; set; }
        public string? PageTitleAlignment { get; set; }

        public EnvironmentModel EnvironmentModel {get; set;}
        /// <summary>
        /// Pages link by their Guid AddoAppId, which targets AppGuidId rather than the long
        /// AddoAppId here.
        /// </summary>
        public List<AddoPageItem> Pages {get; set;}


    }
}
