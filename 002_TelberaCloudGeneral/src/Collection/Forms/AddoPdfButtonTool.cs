/*
 * Describes a PDF button tool on a form as a data contract. Besides the usual name, text, size and
 * check-status settings, it carries attachment details: a custom document title, a file object, a
 * group id, and an attachment class and format. It also holds two back-end logic strings,
 * BackEndLogic and BackEndLogicAfter, a target app name and page, and flags for preview and for
 * showing the PDF automatically.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoPdfButtonTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string CustomDocTitle { get; set; } = string.Empty;

        [DataMember]
        public string CheckinButton { get; set; } = string.Empty;

        [DataMember]
        public string FileObj { get; set; } = string.Empty;

        [DataMember]
        public string LUName { get; set; } = string.Empty;

        [DataMember]
        public string IFSGroupId { get; set; } = string.Empty;

        [DataMember]
        public string PdfAttachmentClass { get; set; } = string.Empty;

        [DataMember]
        public string PdfAttachmentFormat { get; set; } = string.Empty;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        /// <summary>
        /// FormData is a plain string that starts empty. Any structure inside it is up to the code
        /// that fills and reads it.
        /// </summary>
        [DataMember]
        public string FormData { get; set; } = string.Empty;

        [DataMember]
        public bool DbOption { get; set; }

        [DataMember]
        public bool IsFreshCopy { get; set; }

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string BackEndLogicAfter { get; set; } = string.Empty;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public double TextSize { get; set; } = 12;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public bool Preview { get; set; }

        [DataMember]
        public bool ShowPdfAutomatically { get; set; }

        /// <summary>
        /// Apart from CheckStatusValue and Visibility, this is the only flag here that starts true,
        /// so a new button has ClearPageVariables set until it is turned off.
        /// </summary>
        [DataMember]
        public bool ClearPageVariables { get; set; } = true;
    }

}
