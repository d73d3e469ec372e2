using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Settings for a panel that lists the documents attached to an object.
    /// </summary>
    [DataContract]
    public class AddoAttachmentPanelTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        /// <summary>
        /// DbOption is a short here, unlike the bool in the action detail label.
        /// </summary>
        [DataMember]
        public short DbOption { get; set; }

        [DataMember]
        public string DisplayText { get; set; } = "Label";

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string LuName { get; set; } = string.Empty;

        [DataMember]
        public string FileObj { get; set; } = string.Empty;

        /// <summary>
        /// DocClass, DocNumber, DocSheet, DocRev, DocTitle and FileName all start empty, so a new
        /// panel carries no document key until they are set.
        /// </summary>
        [DataMember]
        public string DocClass { get; set; } = string.Empty;

        [DataMember]
        public string DocNumber { get; set; } = string.Empty;

        [DataMember]
        public string DocSheet { get; set; } = string.Empty;

        [DataMember]
        public string DocRev { get; set; } = string.Empty;

        [DataMember]
        public string DocTitle { get; set; } = string.Empty;

        [DataMember]
        public string FileName { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        /// <summary>
        /// ChooseMultipleRows is set to false explicitly, which is also the default for a bool.
        /// </summary>
        [DataMember]
        public bool ChooseMultipleRows { get; set; } = false;

        [DataMember]
        public bool Visibility { get; set; } = true;
    }
}
