/*
 * Holds a risk question's settings with no logic. The text defaults to "Label" and the size to 100
 * by 40, and ActionStatus, CheckStatusValue and Visibility start true.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoRiskQuestionTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Label";
        /// <summary>
        /// YesNo is stored as text and starts as bool.FalseString, which is "False".
        /// </summary>
        public string YesNo { get; set; } = bool.FalseString;
        public bool IsFreshCopy { get; set; }
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public string ActionAppName { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        public bool ActionStatus { get; set; } = true;
        public string BindingName { get; set; } = string.Empty;
        public bool ListMatch { get; set; }
        public string BackEndLogic { get; set; } = string.Empty;
        public string CheckStatus { get; set; } = string.Empty;
        public bool CheckStatusValue { get; set; } = true;
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// DbOption is a bool here, not the short used by the other tools, so it holds only true or
        /// false.
        /// </summary>
        public bool DbOption { get; set; }
    }
}
