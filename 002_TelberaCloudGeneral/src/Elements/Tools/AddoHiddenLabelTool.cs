/*
 * Holds a hidden label's settings, including its binding, back-end logic and PDF output fields;
 * the text defaults to "Label" and the PDF text size to 16.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoHiddenLabelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Label";
        public string BindingName { get; set; } = string.Empty;
        public string BindSystemData { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// Alignment here uses TextAlignment, not the Alignment type used by the header tools, and
        /// it starts at its zero value.
        /// </summary>
        public TextAlignment ToolAlignment { get; set; }
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public short DbOption { get; set; }
        public bool Visibility { get; set; } = true;
        public string PDFFieldId { get; set; } = string.Empty;
        public double PDFTextSize { get; set; } = 16;
        public string PDFTextColor { get; set; } = string.Empty;
    }
}
