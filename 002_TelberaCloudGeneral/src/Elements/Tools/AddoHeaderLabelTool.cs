/*
 * Holds a header label's display settings as plain properties. The text defaults to "Label", the
 * size to 100 by 40 and the text size to 16, and the format and colour strings start empty.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoHeaderLabelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Label";
        public string BindingName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;

        public int ToolWidth { get; set; } = 100;

        public Alignment ToolAlignment { get; set; }
        public string TextFormat { get; set; } = string.Empty;
        public string FontColor { get; set; } = string.Empty;
        public string BackGroundColor { get; set; } = string.Empty;
        public bool ImageVisibility { get; set; }
        public string ImageBindingName { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
        public bool IsVisibleColorBox { get; set; }
        /// <summary>
        /// Picture has no initializer, so it is null until set, unlike ImageBindingName, which
        /// starts empty.
        /// </summary>
        public string Picture { get; set; }
        public bool ShowColorCircle { get; set; }
    }
}
