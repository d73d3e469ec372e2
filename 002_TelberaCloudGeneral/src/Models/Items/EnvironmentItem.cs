/*
 * Holds an environment's settings: system id, font, titles, owner, visibility flags, version
 * fields and its customer. The font is kept as FontName, a key into AddoToolTypeSet.AddoFontTypes.
 * IdFont and PageFontType both resolve through that collection by FontId, so setting IdFont also
 * rewrites FontName. Nullable flags are wrapped by non-null Option properties for binding.
 */
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Collection.Forms;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;

namespace Telbera.Cloud.General.Models.Items
{
    public class EnvironmentItem : IItemBase
    {
        private int _idFont;
        private string _appOwner;

        [Key]
        public int Id { get; set; }

        [Display(Name = "System Id")]
        [MaxLength(128)]
        [Required]
        public string SystemId { get; set; }

        public int IdFont
        {
            get => _idFont;
            // Looks up the font with this FontId and assigns it to PageFontType, which updates
            // FontName. When none matches, FirstOrDefault gives a default pair, and a null Value
            // leaves FontName empty. Setting FontName directly does not change IdFont.
            set
            {
                _idFont = value;
                PageFontType = AddoToolTypeSet.AddoFontTypes.FirstOrDefault(e => e.Value.FontId == value).Value;
            }
        }

        [Display(Name = "Font Name")]
        public string FontName { get; set; }

        [Display(Name = "Menu Font Size")]
        public int? MenuFontSize { get; set; }


        [Display(Name = "Main Title")]
        [MaxLength(50)]
        public string MainTitle { get; set; }

        [Display(Name = "App Owner")]
        [MaxLength(50)]
        public string AppOwner { get => _appOwner; set => _appOwner = value.SafeTrim(); }

        public bool? HideSettings { get; set; }

        [Display(Name = "Hide Settings")]
        public bool HideSettingsOption
        {
            get => HideSettings.ToBool();
            set => HideSettings = value;
        }

        public bool? HideSSO { get; set; }

        [Display(Name = "Hide SSO")]
        public bool HideSSOOption
        {
            get => HideSSO.ToBool();
            set => HideSSO = value;
        }

        [Display(Name = "Service Mode")]
        public bool ServiceMode { get; set; }
        public int IdIfsVersion { get; set; }

        [Display(Name = "IFS Version")]
        public string VersionDisplay { get; set; }
        public string VersionEnum { get; set; }

        [Display(Name = "Visible Menu In Landscape Mode")]
        public bool LandscapeModeMenuVisible { get; set; }

        public AddoFont PageFontType
        {
            // A null or empty FontName gives null; any other name must be a key of AddoFontTypes
            // for the indexer to find it.
            get => string.IsNullOrEmpty(FontName) ? null : AddoToolTypeSet.AddoFontTypes[FontName];
            set => FontName = value != null ? AddoToolTypeSet.AddoFontTypes.First(e => e.Value.FontId == value.FontId).Key : string.Empty;
        }

        public CustomerItem Customer { get; set; } = new CustomerItem();

        public ReturnValue ActionReturn { get; set; } = new ReturnValue();
    }
}
