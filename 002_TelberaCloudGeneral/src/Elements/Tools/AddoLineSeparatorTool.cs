/*
 * Holds a line separator's name, size and visibility, plus its thickness and colour as strings
 * that start empty rather than as numbers or colour types.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoLineSeparatorTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public string LineSeparatorThickness { get; set; } = string.Empty;
        public string LineSeparatorColor { get; set; } = string.Empty;
    }
}
