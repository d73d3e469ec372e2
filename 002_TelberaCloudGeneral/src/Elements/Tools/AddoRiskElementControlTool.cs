/*
 * Holds a risk element control's name, text, 100 by 40 size and visibility, with CheckStatus
 * starting empty and CheckStatusValue starting true.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoRiskElementControlTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public string CheckStatus { get; set; } = string.Empty;
        public bool CheckStatusValue { get; set; } = true;
        public bool Visibility { get; set; } = true;
    }
}
