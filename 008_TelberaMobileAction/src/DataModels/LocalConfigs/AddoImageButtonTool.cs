/*
 * Defines a logic-free IAddoTool settings object; unlike AddoFolderButtonTool, it starts
 * CheckStatus as an empty string and CheckStatusValue as true.
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoImageButtonTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public string UrlText { get; set; } = string.Empty;
        public string CheckStatus { get; set; } = string.Empty;
        public bool CheckStatusValue { get; set; } = true;
        public bool Visibility { get; set; } = true;
        public string BindingName { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        public string ActionAppName { get; set; } = string.Empty;
        /// <summary>
        /// DbOption is a short here and starts at 0.
        /// </summary>
        public short DbOption { get; set; }
        public bool IsFreshCopy { get; set; }
        /// <summary>
        /// Defaults to the literal "None", not to an empty string.
        /// </summary>
        public string ActionType { get; set; } = "None";
        /// <summary>
        /// Picture and ImageBindingName have no initializer, so both stay null until set, unlike
        /// the other strings here.
        /// </summary>
        public string Picture { get; set; }
        public string ImageBindingName { get; set; }
    }
}
