/*
 * Holds only the name, size and visibility of a blank panel tool.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoBlankPanelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }
}
