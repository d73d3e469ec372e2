/*
 * Defines a settings object that implements both IAddoTool and IComboBox. Its one piece of logic
 * is IsAutoLoad, which is derived from the ComboBoxAutoLoad string on each read. Every other
 * member is a stored auto-property, and all strings start non-null. System is imported for
 * StringComparison.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoSearchBox2Tool : IAddoTool, IComboBox
    {
        public string ToolName { get; set; } = string.Empty;
        /// <summary>
        /// ToolTitle starts as "Text Box" while DisplayText starts empty, so the two differ until
        /// set.
        /// </summary>
        public string ToolTitle { get; set; } = "Text Box";
        public string DisplayText { get; set; } = string.Empty;
        public string ListOfItems { get; set; } = string.Empty;
        public string DefaultValue { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        public string BindingValue { get; set; } = string.Empty;
        public string BindingText { get; set; } = string.Empty;
        public string SearchResultBindingTools { get; set; } = string.Empty;

        public int MaxLength { get; set; } = 30;
        public string BackEndLogic { get; set; } = string.Empty;
        public string ActionAppName { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        public string ParentTool { get; set; } = string.Empty;
        /// <summary>
        /// This is kept as a string, not a bool; IsAutoLoad gives the boolean view of it.
        /// </summary>
        public string ComboBoxAutoLoad { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
        public string CountLabel { get; set; } = string.Empty;
        public string PDFFieldId { get; set; } = string.Empty;
        public double PDFTextSize { get; set; } = 16;
        public string PDFTextColor { get; set; } = string.Empty;
        /// <summary>
        /// Recomputed on every read. It is true only when ComboBoxAutoLoad equals "true" ignoring
        /// case, so "True" or "TRUE" give true, while "1", "yes", " true" or the empty default give
        /// false. If ComboBoxAutoLoad is set to null, reading this throws NullReferenceException.
        /// </summary>
        public bool IsAutoLoad => ComboBoxAutoLoad.Equals("true", StringComparison.OrdinalIgnoreCase);
        public string RelatedTool { get; set; } = string.Empty;
        public string PDFCircleId { get; set; } = string.Empty;
        public string RiskCategoryType { get; set; } = string.Empty;
        public string PDFCircleToolId { get; set; } = string.Empty;
        public string ButtonStatus { get; set; } = string.Empty;
        public bool ButtonStatusValue { get; set; } = true;
        public short DbOption { get; set; }
        /// <summary>
        /// ItemHeight has no initializer and starts at 0.
        /// </summary>
        public int ItemHeight { get; set; }
        public bool IsRequired { get; set; }
        public int PageSize { get; set; } = 20;
        public int MaxPage { get; set; } = 5;
        public bool IsFreshCopy { get; set; }
        public AddoTextAlignment ToolAlignment { get; set; }
        public int FilterBoxHeight { get; set; } = 40;
        /// <summary>
        /// GreenRange and YellowRange both start at 0, and nothing here checks their order or
        /// range.
        /// </summary>
        public int GreenRange { get; set; }
        public int YellowRange { get; set; }
        public bool IsFocus { get; set; }
        public bool AcceptAnyValue { get; set; }
        public bool DisablePaging { get; set; }
        public bool ShowFilterMessage { get; set; }
        public string CustomMessageFilter { get; set; } = string.Empty;
    }
}
