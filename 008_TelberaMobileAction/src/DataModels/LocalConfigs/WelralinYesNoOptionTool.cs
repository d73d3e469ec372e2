/*
 * Describes a yes/no option tool as a data contract of settable properties with defaults and no
 * logic. It shares YesNo, ListMatch, AnswerCountTool, AnswerOption and a short DbOption with the
 * risk question tool, and adds PDF fields such as PdfCheckboxType.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Runtime.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    [DataContract]
    public class WelralinYesNoOptionTool : IWelralinTool
    {
        #region Instance Variables

        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        /// <summary>
        /// Starts as "Label" rather than empty.
        /// </summary>
        [DataMember]
        public string DisplayText { get; set; } = "Label";

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        /// <summary>
        /// Text that starts as bool.FalseString, which is "False", as in the risk question tool.
        /// </summary>
        [DataMember]
        public string YesNo { get; set; } = bool.FalseString;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        [DataMember]
        public bool ActionStatus { get; set; } = true;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string PDFFieldId { get; set; } = string.Empty;

        [DataMember]
        public double PDFTextSize { get; set; } = 12;

        [DataMember]
        public string PDFTextColor { get; set; } = string.Empty;

        [DataMember]
        public string PdfCheckboxType { get; set; } = string.Empty;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public double TextSize { get; set; } = 12;

        [DataMember]
        public string ButtonStatus { get; set; } = string.Empty;

        [DataMember]
        public bool ButtonStatusValue { get; set; } = true;

        [DataMember]
        public bool IsFreshCopy { get; set; }

        [DataMember]
        public string AnswerCountTool { get; set; } = string.Empty;

        [DataMember]
        public bool ListMatch { get; set; }
        #endregion


        /// <summary>
        /// Outside the region but still a DataMember, so it is serialized like the others; the same
        /// holds for DbOption.
        /// </summary>
        [DataMember]
        public string AnswerOption { get; set; } = string.Empty;

        [DataMember]
        public short DbOption { get; set; }
    }
}
