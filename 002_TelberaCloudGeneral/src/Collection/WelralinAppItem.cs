/*
 * Describes one app as a model that extends ClientItem with identity, display settings, pages,
 * selected groups and a version number; its data annotations supply validation rules and display
 * labels.
 */
using Telbera.Cloud.General.Models.Items;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Telbera.Cloud.General.Collection
{
    public class AddoAppItem : ClientItem
    {
        [Key]
        public int AddoAppId { get; set; }
        /// <summary>
        /// Required members fail data-annotation validation when left empty.
        /// </summary>
        [Required, Display(Name = "App Name")]
        public string AddoAppName { get; set; }
        [Required, Display(Name = "Main Page Font Size")]
        public int MainPageFontSize { get; set; }
        public short AddoAppSort { get; set; }
        public string AppMainPage { get; set; }
        public string AppGuidId { get; set; }
        public List<WelralinPageItem> Pages { get; set; }
        public List<string> SelectedGroups { get; set; }
        public bool isActive { get; set; }
        [Display(Name = "Main Page Title")]
        public string AddoAppMainPageTitle { get; set; }
        /// <summary>
        /// Access starts as not denied unless the flag is set.
        /// </summary>
        public bool IsAccessDenied { get; set; } = false;
        public int? ParentId { get; set; }
        public long AppVersion { get; set; }

        /// <summary>
        /// Starts as "Default", so a new item passes the Required check without a group being set.
        /// </summary>
        [Required, Display(Name = "IFS Group")]
        public string IFSUserGroupCode { get; set; } = "Default";

        [Display(Name = "Page Title Alignment")]
        public string PageTitleAlignment { get; set; }
    }
}
