/*
 * Holds the name, size, visibility and status check of a detail panel tool.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoDetailPanel : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        public int ToolWidth { get; set; } = 100;
        public int ToolHeight { get; set; } = 40;
        /// <summary>
        /// With no initializers, CheckStatus starts null and CheckStatusValue starts false.
        /// </summary>
        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
    }
}
