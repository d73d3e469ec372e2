/*
 * Holds the settings of a detail label tool: caption and value texts, text format and color,
 * binding to data or system data, currency formatting, PDF output and alignment.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoDetailLabelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Label";
        public string ValueText { get; set; } = "Label";
        /// <summary>
        /// Text size is a string here, empty by default, unlike the double TextSize of most tools.
        /// </summary>
        public string TextSize { get; set; } = string.Empty;
        public string TextFormat { get; set; } = string.Empty;
        /// <summary>
        /// Black in hex color notation.
        /// </summary>
        public string FontColor { get; set; } = "#000000";
        public string BindingName { get; set; } = string.Empty;
        public string BindSystemData { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool CurrencyFormat { get; set; } = false;
        public string PDFFieldId { get; set; } = string.Empty;
        public double PDFTextSize { get; set; } = 16;
        public string PDFTextColor { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// No initializer, so it starts at TextAlignment's default value.
        /// </summary>
        public TextAlignment ToolAlignment { get; set; }
        public string LabelStatus { get; set; } = string.Empty;
        /// <summary>
        /// DbOption starts at 0.
        /// </summary>
        public short DbOption { get; set; }
    }
}
