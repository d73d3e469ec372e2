/*
 * Defines a small IAddoTool settings object with no logic; CheckStatus has no initializer and
 * starts null, CheckStatusValue starts false, and ClickedButton starts empty.
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoFooterPanelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
        public string ClickedButton { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
    }
}
