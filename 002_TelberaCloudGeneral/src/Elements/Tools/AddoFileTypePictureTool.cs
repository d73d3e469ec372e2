/*
 * Carries a file name plus the common name, size and visibility fields, defaulting to 100 by 40
 * and visible, with no behavior.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoFileTypePictureTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }
}
