/*
 * Holds a list panel's settings; DisplayText defaults to "Submit" and the size to 100 by 40.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoListPanelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Submit";
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        /// <summary>
        /// MaxPageSize, PageSize and MaxIndex have no initializer and start at 0, and the boolean
        /// flags start false.
        /// </summary>
        public int MaxPageSize { get; set; }
        public int PageSize { get; set; }
        public bool Visibility { get; set; } = true;
        public int MaxIndex { get; set; }
        public bool ChooseMultipleRows { get; set; }
        public bool ShowMessage { get; set; }
        public string CustomMessage { get; set; } = string.Empty;
    }
}
