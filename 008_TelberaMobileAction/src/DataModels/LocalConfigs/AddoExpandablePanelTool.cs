/*
 * Property bag for an expandable panel tool: caption, size, visibility, back-end logic and a check
 * status.
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoExpandablePanelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// CheckStatus has no initializer and starts null, and CheckStatusValue starts false.
        /// </summary>
        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
    }
}
