/*
 * Holds the settings of a risk question tool as plain settable properties with defaults and no
 * logic of its own. Unlike the data-contract tool classes beside it, it carries no DataContract or
 * DataMember attributes, and it implements IAddoTool rather than IWelralinTool.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class WelralinRiskQuestionTool : IAddoTool
    {
        public bool IsFreshCopy { get; set; }
        public string ToolName { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        public string InOut { get; set; } = ToolDefault.DefaultInOut;
        public string DisplayText { get; set; } = "";
        public string QuestionId { get; set; } = string.Empty;
        /// <summary>
        /// Holds text, not a bool: it starts as bool.FalseString, which is "False".
        /// </summary>
        public string YesNo { get; set; } = bool.FalseString;
        public string RiskOptionNo { get; set; } = string.Empty;
        public string RiskOptionYes { get; set; } = string.Empty;
        public string ActionAppName { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        public bool ActionStatus { get; set; } = true;
        public string BackEndLogic { get; set; } = string.Empty;
        public string TextSize { get; set; } = string.Empty;
        public bool ListMatch { get; set; }
        public string TextFormat { get; set; } = string.Empty;

        /// <summary>
        /// A short here, as in the yes/no option tool, while the search bar and search box tools
        /// keep DbOption as a bool.
        /// </summary>
        public short DbOption { get; set; }
        /// <summary>
        /// Height and width start at 100, where the data-contract tools start their height at 40.
        /// </summary>
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public string AnswerCountTool { get; set; } = string.Empty;
        public string AnswerOption { get; set; } = string.Empty;

        /// <summary>
        /// These nine and the three text colors below have no initializer, so they are null, not
        /// empty, until set.
        /// </summary>
        public string YesText { get; set; }
        public string NoText { get; set; }
        public string NeutralText { get; set; }
        public string YesValue { get; set; }
        public string NoValue { get; set; }
        public string NeutralValue { get; set; }
        public string YesColor { get; set; }
        public string NoColor { get; set; }
        public string NeutralColor { get; set; }

        public string YesTextColor { get; set; }
        public string NoTextColor { get; set; }
        public string NeutralTextColor { get; set; }

        public string QuestionToolType { get; set; } = string.Empty;
        public bool ShowValue { get; set; }
        public string DefaultValue { get; set; } = string.Empty;
    }
}
