/*
 * Property bag for an auto-fill panel tool that carries question, risk-panel, signature,
 * answer-count and yes/no/neutral button settings. Most strings start empty. CheckStatus,
 * QuestionToolType and the Yes, No and Neutral text and color strings have no initializer and
 * start null, so code that reads them must allow for null.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoAutoFillePanelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public string QuestionId { get; set; } = string.Empty;
        public string ToolElementType { get; set; } = string.Empty;
        /// <summary>
        /// RiskPanelFontSize is a double starting at 16, and RiskPanelFontColor starts as the hex
        /// color string "#000000".
        /// </summary>
        public double RiskPanelFontSize { get; set; } = 16;
        public string RiskPanelFontColor { get; set; } = "#000000";
        public string DefaultText { get; set; } = string.Empty;
        public string ConsequenceList { get; set; } = string.Empty;
        public string ProbabilityList { get; set; } = string.Empty;
        public string PDFActivityId { get; set; } = string.Empty;
        public string PDFRiskLevelId { get; set; } = string.Empty;
        public string YesOption { get; set; } = string.Empty;
        public string NoOption { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// GreenRange and YellowRange have no initializer, so both start at zero until configured.
        /// </summary>
        public int GreenRange { get; set; }
        public int YellowRange { get; set; }
        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
        /// <summary>
        /// SignatureLineWidth is held as the string "3", not a number, so anything that draws with
        /// it must parse it first.
        /// </summary>
        public string SignatureLineWidth { get; set; } = "3";
        /// <summary>
        /// SignatureCount starts at 1, while IsSignatureRequired has no initializer and starts
        /// false.
        /// </summary>
        public int SignatureCount { get; set; } = 1;
        public short DbOption { get; set; }
        /// <summary>
        /// TextSize is a string here and starts empty, whereas the other tools hold it as a double
        /// starting at 16 or 12.
        /// </summary>
        public string TextSize { get; set; } = string.Empty;
        public string TextFormat { get; set; } = string.Empty;
        public string TextBind { get; set; } = string.Empty;
        public string ActionResultTextBind { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public bool IsSignatureRequired { get; set; }
        public string QuestionToolType { get; set; }
        public string AnswerCountTool { get; set; } = string.Empty;
        public string AnswerOption { get; set; } = string.Empty;
        /// <summary>
        /// YesText through NeutralTextColor have no initializer, so each starts null rather than
        /// empty.
        /// </summary>
        public string YesText { get; set; }
        public string NoText { get; set; }
        public string NeutralText { get; set; }
        public string YesColor { get; set; }
        public string NoColor { get; set; }
        public string NeutralColor { get; set; }
        public string YesTextColor { get; set; }
        public string NoTextColor { get; set; }
        public string NeutralTextColor { get; set; }
        /// <summary>
        /// ShowValue starts false, and DefaultValue starts as an empty string.
        /// </summary>
        public bool ShowValue { get; set; }
        public string DefaultValue { get; set; } = string.Empty;
    }
}
