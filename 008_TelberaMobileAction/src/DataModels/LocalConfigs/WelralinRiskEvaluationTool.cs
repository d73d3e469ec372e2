/*
 * Defines a logic-free IAddoTool settings object that stores several numeric and yes/no settings
 * as strings: SignatureLineWidth, YesNo, TextSize and FontSize are strings, while GreenRange,
 * YellowRange and SignatureCount are ints.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class WelralinRiskEvaluationTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Text Box";
        public string QuestionId { get; set; } = string.Empty;
        public string EvaluationType { get; set; } = "Text";
        public string DefaultText { get; set; } = string.Empty;
        public string ConsequenceList { get; set; } = string.Empty;
        public string ProbabilityList { get; set; } = string.Empty;
        /// <summary>
        /// Stored as the string "3", so numeric use needs int.Parse or similar, and a non-numeric
        /// value would fail there.
        /// </summary>
        public string SignatureLineWidth { get; set; } = "3";
        /// <summary>
        /// bool.FalseString is "False", so the default parses back with bool.Parse.
        /// </summary>
        public string YesNo { get; set; } = bool.FalseString;
        public string RiskOptionNo { get; set; } = string.Empty;
        public string RiskOptionYes { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        /// <summary>
        /// Written fully qualified, but it resolves to the same ToolDefault type that the using
        /// directive above brings in.
        /// </summary>
        public string InOut { get; set; } =  Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolDefault.DefaultInOut;
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public string CheckStatus { get; set; } = string.Empty;
        public string TextSize { get; set; } = string.Empty;
        public string TextFormat { get; set; } = string.Empty;
        public string FontSize { get; set; } = string.Empty;
        public string FontColor { get; set; } = "#000000";
        /// <summary>
        /// CheckStatusValue starts false here, while PlaceHolderShow starts true.
        /// </summary>
        public bool CheckStatusValue { get; set; }
        public bool PlaceHolderShow { get; set; } = true;
        public string TextBind { get; set; } = string.Empty;
        public string ActionResultTextBind { get; set; } = string.Empty;

        /// <summary>
        /// GreenRange and YellowRange start at 0.
        /// </summary>
        public int GreenRange { get; set; }
        public int YellowRange { get; set; }

        public bool Visibility { get; set; } = true;
        public string PDFActivityId { get; set; } = string.Empty;
        public string PDFRiskLevelId { get; set; } = string.Empty;

        /// <summary>
        /// SignatureCount starts at 1 while IsSignatureRequired starts false.
        /// </summary>
        public int SignatureCount { get; set; } = 1;

        public bool IsSignatureRequired { get; set; }
    }
}
