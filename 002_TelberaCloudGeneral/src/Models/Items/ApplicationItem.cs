/*
 * Describes one application inside an environment for data binding and JSON, inheriting
 * EnvironmentItem so the environment's settings travel with it. The application's own key is Id,
 * while IdEnvironment reads and writes the inherited base Id. ApplicationName and AppMainPage pass
 * through SafeTrim on assignment, and AppActive mirrors IsActive as a byte for storage.
 */
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Elements.Static;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Telbera.Cloud.General.Models.Items
{
    public class ApplicationItem : EnvironmentItem
    {
        private string _applicationName;
        private string _appMainPage;

        [Key]
        public int Id { get; set; }

        public new int IdEnvironment
        {
            get => base.Id;
            set => base.Id = value;
        }

        [Display(Name = "Application Name")]
        [MaxLength(50)]
        [Required]
        public string ApplicationName
        {
            get => _applicationName;
            set => _applicationName = value.SafeTrim();
        }

        public short AddoAppsSort { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Only 1 maps to true. Any other byte, such as 2, sets IsActive to false, and reading
        /// always gives back 1 or 0.
        /// </summary>
        public byte AppActive
        {
            get => (byte)(IsActive ? 1 : 0);
            set => IsActive = value == 1;
        }

        [Display(Name = "Parent App")]
        public int? ParentId { get; set; }

        [Display(Name = "Main Page Title")]
        public string AddoMainPageTitle { get; set; }

        public Guid? AppGuidId { get; set; }

        public string AppMainPage
        {
            get => _appMainPage;
            set => _appMainPage = value.SafeTrim();
        }

        /// <summary>
        /// Exposes whatever Default.FontSizes holds; the item stores nothing of its own here.
        /// </summary>
        public List<int> FontSizes => Default.FontSizes;

        [Display(Name = "Font Size")]
        public int FontSize { get; set; } = 16;

        public List<IFSUserGroupItem> IFSGroupsSelected { get; set; } = new List<IFSUserGroupItem>();
        public List<IFSUserGroupItem> IFSGroups { get; set; } = new List<IFSUserGroupItem>();

        public List<PageItem> Pages { get; set; } = new List<PageItem>();

        public List<PageItem> ActivePages { get; set; } = new List<PageItem>();
    }
}
