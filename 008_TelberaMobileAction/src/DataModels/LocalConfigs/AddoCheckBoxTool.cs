/*
 * Property bag for a check box tool. Its state is kept as the string YesNo rather than as a bool,
 * and its action and button-status flags start enabled.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoCheckBoxTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        /// <summary>
        /// The caption beside the box; none unless the tool sets it.
        /// </summary>
        public string DisplayText { get; set; } = string.Empty;
        /// <summary>
        /// bool.FalseString is "False", so an untouched box holds that text; bool.Parse or
        /// bool.TryParse turns it back into false, ignoring case.
        /// </summary>
        public string YesNo { get; set; } = bool.FalseString;
        public string ActionAppName { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        /// <summary>
        /// ActionStatus and ButtonStatusValue start true, while IsFreshCopy and ListMatch have no
        /// initializer and start false.
        /// </summary>
        public bool ActionStatus { get; set; } = true;
        public string BackEndLogic { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
        public string PDFFieldId { get; set; } = string.Empty;
        public string ButtonStatus { get; set; } = string.Empty;
        public bool ButtonStatusValue { get; set; } = true;
        public bool IsFreshCopy { get; set; }
        public bool ListMatch { get; set; }
        /// <summary>
        /// DbOption is a short with no initializer, so it starts at zero.
        /// </summary>
        public short DbOption { get; set; }
        public string AnswerCountTool { get; set; } = string.Empty;
        public string AnswerOption { get; set; } = string.Empty;
    }
}
