using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Settings for a risk panel that fills its answers from a question tool.
    /// </summary>
    [DataContract]
    public class AddoAutoFillePanelTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = string.Empty;

        [DataMember]
        public string QuestionId { get; set; } = string.Empty;

        [DataMember]
        public string ToolElementType { get; set; } = string.Empty;

        /// <summary>
        /// RiskPanelFontSize is a double of 16, while TextSize below is a string that starts empty.
        /// </summary>
        [DataMember]
        public double RiskPanelFontSize { get; set; } = 16;

        [DataMember]
        public string RiskPanelFontColor { get; set; } = "#000000";

        [DataMember]
        public string DefaultText { get; set; } = string.Empty;

        [DataMember]
        public string ConsequenceList { get; set; } = string.Empty;

        [DataMember]
        public string ProbabilityList { get; set; } = string.Empty;

        [DataMember]
        public string PDFActivityId { get; set; } = string.Empty;

        [DataMember]
        public string PDFRiskLevelId { get; set; } = string.Empty;

        [DataMember]
        public string YesOption { get; set; } = string.Empty;

        [DataMember]
        public string NoOption { get; set; } = string.Empty;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        /// <summary>
        /// GreenRange and YellowRange have no initializer and both start at 0.
        /// </summary>
        [DataMember]
        public int GreenRange { get; set; }

        [DataMember]
        public int YellowRange { get; set; }

        /// <summary>
        /// Unlike the other tools, CheckStatus has no initializer and starts null. CheckStatusValue
        /// starts false here rather than true.
        /// </summary>
        [DataMember]
        public string CheckStatus { get; set; }

        [DataMember]
        public bool CheckStatusValue { get; set; }

        /// <summary>
        /// SignatureLineWidth is held as the string "3", while SignatureCount is an int that starts
        /// at 1.
        /// </summary>
        [DataMember]
        public string SignatureLineWidth { get; set; } = "3";

        [DataMember]
        public int SignatureCount { get; set; } = 1;

        [DataMember]
        public short DbOption { get; set; }

        [DataMember]
        public string TextSize { get; set; } = string.Empty;

        [DataMember]
        public string TextFormat { get; set; } = string.Empty;

        [DataMember]
        public string TextBind { get; set; } = string.Empty;

        [DataMember]
        public string ActionResultTextBind { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public bool IsSignatureRequired { get; set; }

        /// <summary>
        /// QuestionToolType and the Yes, No and Neutral texts and colors have no initializer, so
        /// they start null. The other string members start empty, so readers must allow for both.
        /// </summary>
        [DataMember]
        public string QuestionToolType { get; set; }

        [DataMember]
        public string AnswerCountTool { get; set; } = string.Empty;

        [DataMember]
        public string AnswerOption { get; set; } = string.Empty;

        [DataMember]
        public string YesText { get; set; }

        [DataMember]
        public string NoText { get; set; }

        [DataMember]
        public string NeutralText { get; set; }

        [DataMember]
        public string YesColor { get; set; }

        [DataMember]
        public string NoColor { get; set; }

        [DataMember]
        public string NeutralColor { get; set; }

        [DataMember]
        public string YesTextColor { get; set; }

        [DataMember]
        public string NoTextColor { get; set; }

        [DataMember]
        public string NeutralTextColor { get; set; }

        /// <summary>
        /// ShowValue starts false, and DefaultValue below starts empty.
        /// </summary>
        [DataMember]
        public bool ShowValue { get; set; }

        [DataMember]
        public string DefaultValue { get; set; } = string.Empty;
    }
}
