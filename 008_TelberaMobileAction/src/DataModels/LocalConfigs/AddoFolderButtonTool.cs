/*
 * Defines a logic-free IAddoTool settings object whose strings start empty, except CheckStatus,
 * which starts null, and LongClickAction, which starts as "None".
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoFolderButtonTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public string FolderPropertyList { get; set; } = string.Empty;

        public string BackEndLogic { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;

        public int ToolWidth { get; set; } = 100;
        /// <summary>
        /// Null by default rather than empty, so test it with string.IsNullOrEmpty rather than
        /// comparing against string.Empty.
        /// </summary>
        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
        public short DbOption { get; set; }
        public bool IsFreshCopy { get; set; }
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
        public string ContextMenuPage { get; set; } = string.Empty;
        /// <summary>
        /// Starts as the literal "None" rather than empty, so an unset value reads as "None", not
        /// as an empty string.
        /// </summary>
        public string LongClickAction { get; set; } = "None";

        public string ActionAppName { get; set; } = string.Empty;

        public string ActionPage { get; set; } = string.Empty;
    }
}
