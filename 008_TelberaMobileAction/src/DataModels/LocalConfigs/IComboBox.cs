/*
 * Defines a configurable combo box tool: its name and texts, the source of its items, how a
 * selection binds to names, values and other tools, validation limits, size and visibility, its
 * linked app and page, where its value lands in a PDF, colour ranges and paging of its list.
 * Implementers hold these as plain settings with no behaviour of their own.
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public interface IComboBox
    {
        string ToolName { get; set; }
        string ToolTitle { get; set; }
        string DisplayText { get; set; }
        /// <summary>
        /// ListOfItems and SearchResultBindingTools are single strings, so any list they carry has
        /// to be encoded in the text and parsed by whoever reads it.
        /// </summary>
        string ListOfItems { get; set; }
        string DefaultValue { get; set; }
        string BindingName { get; set; }
        string BindingValue { get; set; }
        string BindingText { get; set; }
        string SearchResultBindingTools { get; set; }
        bool IsRequired { get; set; }
        int MaxLength { get; set; }      
        string BackEndLogic { get; set; }
        string ActionAppName { get; set; }
        string ActionPage { get; set; }
        bool IsFreshCopy { get; set; }
        string ParentTool { get; set; }
        string ComboBoxAutoLoad { get; set; }
        /// <summary>
        /// DbOption is a short, so it holds values from -32768 to 32767.
        /// </summary>
        short DbOption { get; set; }
        string CountLabel { get; set; }
        int ToolHeight { get; set; }
        int ToolWidth { get; set; }
        bool Visibility { get; set; }
        bool IsFocus { get; set; }
       
        string PDFFieldId { get; set; }
        double PDFTextSize { get; set; }
        string PDFTextColor { get; set; }
        string RelatedTool { get; set; }
        string PDFCircleId { get; set; }
        string RiskCategoryType { get; set; }
        string PDFCircleToolId { get; set; }
        /// <summary>
        /// GreenRange and YellowRange are plain integers, and nothing in this contract enforces
        /// their order.
        /// </summary>
        int GreenRange { get; set; }
        int YellowRange { get; set; }
        bool DisablePaging { get; set; }
        int PageSize { get; set; }
        int MaxPage { get; set; }

    }
}
