/*
 * Describes a signature tool as a data contract of settable properties with defaults and no logic.
 * It holds a binding, a required flag, and PDF settings alongside the IsPDFTool flag.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Runtime.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    [DataContract]
    public class WelralinSignatureTool : IWelralinTool
    {
        #region Instance Variables

        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public bool IsRequired { get; set; }

        /// <summary>
        /// A string, not a number, starting as "3".
        /// </summary>
        [DataMember]
        public string SignatureLineWidth { get; set; } = "3";

        [DataMember]
        public bool IsPDFTool { get; set; }

        /// <summary>
        /// Starts at 1.
        /// </summary>
        [DataMember]
        public int SignatureCount { get; set; } = 1;

        [DataMember]
        public string PDFFieldId { get; set; } = string.Empty;

        #endregion



    }
}
