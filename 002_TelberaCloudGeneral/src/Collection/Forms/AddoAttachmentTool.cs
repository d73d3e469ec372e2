using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Settings for attaching a document to a back-end object.
    /// </summary>
    [DataContract]
    public class AddoAttachmentTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        /// <summary>
        /// DisplayText starts empty here, whereas the label, panel, check box and switch tools
        /// start with "Label".
        /// </summary>
        [DataMember]
        public string DisplayText { get; set; } = string.Empty;

        [DataMember]
        public string CustomDocTitle { get; set; } = string.Empty;

        [DataMember]
        public string CheckinButton { get; set; } = string.Empty;

        [DataMember]
        public string FileObj { get; set; } = string.Empty;

        [DataMember]
        public string LuName { get; set; } = string.Empty;

        [DataMember]
        public string IFSGroupId { get; set; } = string.Empty;

        [DataMember]
        public string DocNumber { get; set; } = string.Empty;

        [DataMember]
        public string AttachmentSupport { get; set; } = string.Empty;

        /// <summary>
        /// ShowMessageBox starts true, while CustomMessage, MessageHeader, MessageButton and
        /// MessageBoxType start empty.
        /// </summary>
        [DataMember]
        public bool ShowMessageBox { get; set; } = true;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string CustomMessage { get; set; } = string.Empty;

        [DataMember]
        public string MessageHeader { get; set; } = string.Empty;

        [DataMember]
        public string MessageButton { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public short DbOption { get; set; }

        [DataMember]
        public bool Visibility { get; set; } = true;

        /// <summary>
        /// FlashAlert and ExecuteFirst have no initializer, so both start false.
        /// </summary>
        [DataMember]
        public bool FlashAlert { get; set; }

        [DataMember]
        public bool ExecuteFirst { get; set; }

        /// <summary>
        /// TextSize is a double defaulting to 16, while the action detail label and auto-fill panel
        /// hold it as a string.
        /// </summary>
        [DataMember]
        public double TextSize { get; set; } = 16;

        [DataMember]
        public string MessageBoxType { get; set; } = string.Empty;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;
    }
}
