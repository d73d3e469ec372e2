/*
 * Holds the name, size, visibility, status check, explorer column count, and the LuName and KeyRef
 * keys of a file explorer panel tool.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoFileExplorerPanelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
        /// <summary>
        /// One column by default.
        /// </summary>
        public int ExplorerColumns { get; set; } = 1;
        public string LuName { get; set; } = string.Empty;
        public string KeyRef { get; set; } = string.Empty;
    }
}
