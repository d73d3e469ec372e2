namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition of a detail panel: the page whose rows it shows (ToolName).
    /// </summary>
    public class WelralinDetailPanel : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        public int ToolWidth { get; set; } = 100;
        public int ToolHeight { get; set; } = 40;
        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
    }
}
