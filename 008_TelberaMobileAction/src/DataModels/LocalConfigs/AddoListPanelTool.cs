namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class AddoListPanelTool : IAddoTool
    {
        /// <summary>
        /// Sizes default to 100 and visibility to true, so a tool missing from the stored
        /// configuration still gets a usable size and is shown.
        /// </summary>
        public string ToolName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public int MaxPageSize { get; set; }
        public int MaxIndex { get; set; }

        public string DisplayText { get; set; } = "Button";


        public bool Visibility { get; set; } = true;

        /// <summary>
        /// Defaults to true, so several rows can be selected unless the configuration turns it off.
        /// </summary>
        public bool ChooseMultipleRows { get; set; } = true;

        /// <summary>
        /// Stays empty unless set; ShowMessage defaults to false.
        /// </summary>
        public string CustomMessage { get; set; } = string.Empty;
        public bool ShowMessage { get; set; }
    }
}
