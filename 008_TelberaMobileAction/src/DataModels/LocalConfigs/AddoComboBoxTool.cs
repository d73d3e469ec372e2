/*
 * Property bag for a combo box tool that implements both IAddoTool and IComboBox. It holds the
 * item list, bindings, action target, related tools, risk ranges, PDF output and paging settings.
 * Strings start empty rather than null. Numbers start at their shown defaults, or at zero where
 * there is no initializer.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoComboBoxTool : IAddoTool, IComboBox
    {
        public string ToolName { get; set; } = string.Empty;
        /// <summary>
        /// ToolTitle defaults to "Text Box" even on this combo box, the same default the date
        /// picker tool uses.
        /// </summary>
        public string ToolTitle { get; set; } = "Text Box";
        public string DisplayText { get; set; } = string.Empty;
        public string ListOfItems { get; set; } = string.Empty;
        public string DefaultValue { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        public string BindingValue { get; set; } = string.Empty;
        public string BindingText { get; set; } = string.Empty;
        public string SearchResultBindingTools { get; set; } = string.Empty;
        /// <summary>
        /// MaxLength starts at 30.
        /// </summary>
        public int MaxLength { get; set; } = 30;
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// action app name of the action, specified at the page attribute is required when this attribute present.
        /// </summary>
        public string ActionAppName { get; set; } = string.Empty;
        /// <summary>
        /// action page of the action, specified at the page attribute is required when this attribute present.
        /// </summary>
        public string ActionPage { get; set; } = string.Empty;
        public string ParentTool { get; set; } = string.Empty;
        public string RelatedTool { get; set; } = string.Empty;
        public string PDFCircleId { get; set; } = string.Empty;
        public string RiskCategoryType { get; set; } = string.Empty;
        public string PDFCircleToolId { get; set; } = string.Empty;
        /// <summary>
        /// GreenRange and YellowRange have no initializer, so both start at zero, and DbOption, a
        /// short, starts at zero as well.
        /// </summary>
        public int GreenRange { get; set; }
        public int YellowRange { get; set; }
        public short DbOption { get; set; }
        public bool IsFocus { get; set; }
        public string ComboBoxAutoLoad { get; set; } = string.Empty;
        /// <summary>
        /// ComboBoxAutoSelectData starts true, while ComboBoxAutoLoad is a string that starts
        /// empty.
        /// </summary>
        public bool ComboBoxAutoSelectData { get; set; } = true;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
        public string PDFFieldId { get; set; } = string.Empty;
        /// <summary>
        /// PDFTextSize starts at 16 like TextSize, but PDFTextColor starts empty.
        /// </summary>
        public double PDFTextSize { get; set; } = 16;
        public string PDFTextColor { get; set; } = string.Empty;
        public string ButtonStatus { get; set; } = string.Empty;
        public bool ButtonStatusValue { get; set; } = true;
        /// <summary>
        /// DisablePaging starts false, PageSize starts at 20 and MaxPage starts at 5.
        /// </summary>
        public bool DisablePaging { get; set; }
        public int PageSize { get; set; } = 20;
        public int MaxPage { get; set; } = 5;
        public bool IsFreshCopy { get; set; }
        public string CountLabel { get; set; } = string.Empty;
        /// <summary>
        /// IsRequired and IsFreshCopy have no initializer, so both start false.
        /// </summary>
        public bool IsRequired { get; set; }
    }
}
