/*
 * Describes a scanner tool as a data contract. The scanner type starts as "Barcode", and a binding
 * name carries its InOut setting. Further settings hold back-end logic, a target app name and
 * page, a string of QR code binding tools, and flags for action status and list matching.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoScannerTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Text Box";

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;

        [DataMember]
        public bool IsFreshCopy { get; set; }

        [DataMember]
        public bool DbOption { get; set; }

        /// <summary>
        /// A single string that starts empty, so any list of tools it names is encoded in that
        /// text.
        /// </summary>
        [DataMember]
        public string QrCodeBindingTools { get; set; } = string.Empty;

        [DataMember]
        public bool ActionStatus { get; set; }

        [DataMember]
        public bool ListMatch { get; set; }

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public double TextSize { get; set; } = 12;

        /// <summary>
        /// A free string, so values other than "Barcode" are accepted here as given.
        /// </summary>
        [DataMember]
        public string ScannerType { get; set; } = "Barcode";
    }

}
