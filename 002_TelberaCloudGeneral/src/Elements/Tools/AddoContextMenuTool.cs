/*
 * Holds the name, bound name, size and visibility of a context menu tool.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoContextMenuTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }
}
