/*
 * Holds an order-by tool's name, its item list as one string that starts empty, and the usual 100
 * by 40 size and visibility.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoOrderByTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string ListOfItems { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }
}
