/*
 * Describes one page built on ApplicationItem, with its own long key, trimmed name and title
 * texts, a page type, database and font settings, user-group lists and a lazily created list of
 * rows. Several nullable settings are paired with non-nullable views: DbOption with
 * DataBaseOption, PageFontSize with SelectedFontSize, and IsPageActive with the byte PageActive.
 * The nullable setters turn null into false or 0, so after any assignment those fields hold a
 * value. The page type is stored as an enum and exposed to forms as a string through
 * WelralinPageType and PageTypes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Telbera.Cloud.General.Collection;

namespace Telbera.Cloud.General.Models.Items
{
    public class PageItem : ApplicationItem
    {
        private string _welralinPageName;
        private string _welralinPageTitle;
        private string _welralinPageTitle2;
        private string _welralinPageHelp;
        private bool? _dbOption;
        /// <summary>
        /// The font size starts at 16 but the setter turns null into 0, so assigning null gives 0,
        /// not 16.
        /// </summary>
        private int? _pageFontSize = 16;
        private bool? _fontSizeOption;

        /// <summary>
        /// Reads and writes the inherited Id, so the two names always hold the same value.
        /// </summary>
        public int WelralinAppId
        {
            get => Id;
            set => Id = value;
        }

        /// <summary>
        /// The page's own key is WelralinPageId, not the inherited Id.
        /// </summary>
        [Key] public long WelralinPageId { get; set; }

        [Required]
        [Display(Name = "Page Name")]
        [StringLength(30)]
        public string WelralinPageName
        {
            get { return _welralinPageName; }
            set => _welralinPageName = value.SafeTrim();
        }

        [Display(Name = "Page Title")]
        [StringLength(30)]
        public string WelralinPageTitle
        {
            get { return _welralinPageTitle; }
            set => _welralinPageTitle = value.SafeTrim();
        }

        [Display(Name = "Display Title")]
        [StringLength(30)]
        public string WelralinPageTitle2
        {
            get { return _welralinPageTitle2; }
            set => _welralinPageTitle2 = value.SafeTrim();
        }

        [Display(Name = "Help Text")]
        public string WelralinPageHelp
        {
            get { return _welralinPageHelp; }
            set => _welralinPageHelp = value.SafeTrim();
        }

        [Display(Name = "Page Type")]
        public string WelralinPageType
        {
            get
            {
                // Both branches yield the enum name of PageType, for example List gives "List".
                return PageType != PageType.Regular ? PageType.ToString() : PageType.Regular.ToString();
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // The string is parsed with CustomEnums.ToEnum, passing Regular as its
                    // fallback argument.
                    PageType = CustomEnums.ToEnum<PageType>(value, PageType.Regular, false);
                    if (PageType.Equals(PageType.Main.ToString()))
                    {
                        PageType = CustomEnums.ToEnum<PageType>(value, PageType.Regular, false);
                    }
                }
                else
                {
                    // A null or empty string resets the type to Regular.
                    PageType = PageType.Regular;
                }
            }
        }

        public List<RowItem> Rows { get; set; }

        public bool? DbOption
        {
            get { return _dbOption; }
            // Null becomes false, so DbOption is null only until first assigned; DataBaseOption
            // reads that initial null as false.
            set => _dbOption = value ?? false;
        }

        [Display(Name = "Use SQL Server")]
        public bool DataBaseOption
        {
            get { return DbOption ?? false; }
            set => DbOption = value;
        }

        public byte PageActive
        {
            // Only 1 maps to active; for example 2 or 0 both set IsPageActive to false.
            get { return IsPageActive ? (byte) 1 : (byte) 0; }
            set => IsPageActive = Convert.ToInt16(value) == 1;
        }

        public byte MainPage { get; set; }

        public int? PageFontSize
        {
            get => _pageFontSize;
            set => _pageFontSize = value ?? 0;
        }

        [Display(Name = "Font Size")]
        public int SelectedFontSize
        {
            // Reads a null size as 0; this happens only if the field was never given a value,
            // which the initializer of 16 prevents.
            get { return PageFontSize ?? 0; }
            set => PageFontSize = value;
        }

        public bool? FontSizeOption
        {
            get => _fontSizeOption;
            // Null is stored as false, matching how DbOption treats null.
            set => _fontSizeOption = value ?? false;
        }

        public List<string> PageTypes
        {
            get
            {
                List<string> types = CustomEnums.GetEnumAsList<PageType>();
                // Main is removed from the returned list, so it never appears among the offered
                // types.
                types.Remove(PageType.Main.ToString());
                return types;
            }
        }

        public PageType PageType { get; set; } = PageType.Regular;

        public WelralinBackEndItem BackEndItem { get; set; } = new WelralinBackEndItem();

        [Display(Name = "Backend Logic")]
        public string BackEndCode { get; set; } = string.Empty;

        public List<IFSUserGroupItem> PageIFSGroupsSelected { get; set; } = new List<IFSUserGroupItem>();
        public List<IFSUserGroupItem> PageIFSGroups { get; set; } = new List<IFSUserGroupItem>();
        /// <summary>
        /// Defaults to true, so a new page reports PageActive as 1.
        /// </summary>
        public bool IsPageActive { get; set; } = true;

        public void AddRow(RowItem row)
        {
            // Rows starts null, unlike the other lists here, and is created on the first add.
            if (Rows == null)
            {
                Rows = new List<RowItem>();
            }

            Rows.Add(row);
        }

        public void AddRows(List<RowItem> rows)
        {
            if (Rows == null)
            {
                Rows = new List<RowItem>();
            }

            // A null argument makes List.AddRange throw ArgumentNullException, after Rows has
            // already been created.
            Rows.AddRange(rows);
        }

        public bool IsActionPage
        {
            get
            {
                // Any PageType value other than these five, Main included, gives false.
                return PageType == PageType.Regular || PageType == PageType.List || PageType == PageType.Details ||
                       PageType == PageType.Menu || PageType == PageType.ContextPage;
            }
        }

        public bool IsAccessDenied { get; set; }
        public Guid? PageGuidId { get; set; }
    }
}
