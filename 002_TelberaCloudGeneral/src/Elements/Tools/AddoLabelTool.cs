/*
 * Holds a label's settings: the same core fields as the info label, plus LabelDisplayFormat, URL
 * options and a colour-circle flag. The defaults are "Label" text, a 100 by 40 size, a display
 * length of 250 and a PDF text size of 16.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoLabelTool : IAddoTool
    {

        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Label";
        /// <summary>
        /// Stored as a string, so the value is kept exactly as given, and any numeric size has to
        /// be parsed by whatever reads it.
        /// </summary>
        public string TextSize { get; set; } = string.Empty;
        public string TextFormat { get; set; } = string.Empty;
        public string FontColor { get; set; } = string.Empty;
        public string BackGroundColor { get; set; } = string.Empty;
        public string LabelStatus { get; set; } = string.Empty;

        public string LabelDisplayFormat { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        public string BindSystemData { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        public TextAlignment ToolAlignment { get; set; }
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public int DisplayMaxLength { get; set; } = 250;
        public short DbOption { get; set; }
        public string PDFFieldId { get; set; } = string.Empty;
        public double PDFTextSize { get; set; } = 16;
        public string PDFTextColor { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// ShowUrl starts false, while UrlText and UrlBindingName start empty rather than null.
        /// </summary>
        public bool ShowUrl { get; set; }
        public string UrlText { get; set; } = string.Empty;
        public string UrlBindingName { get; set; } = string.Empty;
        /// <summary>
        /// ReadMore and ShowColorCircle start false.
        /// </summary>
        public bool ReadMore { get; set; }
        public bool ShowColorCircle { get; set; }
    }
}
