/*
 * Holds a format tool's settings; ToolFormatList has no initializer and stays null until set,
 * while the name and title start empty.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoFormatTool : IAddoTool
    {
        public string ToolFormatList { get; set; }
        public string ToolName { get; set; } = string.Empty;
        public string ToolTitle { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }
}
