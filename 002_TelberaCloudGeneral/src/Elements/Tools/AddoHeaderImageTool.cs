/*
 * Holds a header image's name, size and visibility, plus an Alignment value that starts at the
 * enum's default (zero) value unless set.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoHeaderImageTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public Alignment ToolAlignment { get; set; }
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }
}
