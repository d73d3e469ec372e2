namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class AddoPictureBoxTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public string UrlText { get; set; } = string.Empty;
        /// <summary>
        /// Picture, ImageBindingName and BindingName have no default and stay null when unset,
        /// unlike UrlText and DisplayText.
        /// </summary>
        public string Picture { get; set; }
        public string ImageBindingName { get; set; }
        public bool Visibility { get; set; } = true;
        public string BindingName { get; set; }
    }
}
