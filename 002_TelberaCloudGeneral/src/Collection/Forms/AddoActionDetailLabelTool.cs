using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// A detail label that runs an action when tapped (ClickLogic) or held (LongClickLogic).
    /// </summary>
    [DataContract]
    public class AddoActionDetailLabelTool : IAddoTool
    {
        /// <summary>
        /// Under this DataContract only members marked DataMember are serialized, so a new member
        /// needs the attribute to be carried.
        /// </summary>
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Label";

        [DataMember]
        public string ValueText { get; set; } = "Label";

        /// <summary>
        /// TextSize is a string starting empty here, while the attachment, check box and switch
        /// tools hold it as a double of 16.
        /// </summary>
        [DataMember]
        public string TextSize { get; set; } = string.Empty;

        [DataMember]
        public string FontColor { get; set; } = "#000000";

        [DataMember]
        public AddoDisplayAlignment ToolAlignment { get; set; }

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        /// <summary>
        /// InOut starts from the shared ToolDefault.DefaultInOut value rather than a literal, so
        /// changing that default changes every new label.
        /// </summary>
        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string ClickLogic { get; set; } = string.Empty;

        [DataMember]
        public string ClickAction { get; set; } = string.Empty;

        [DataMember]
        public string LongClickLogic { get; set; } = string.Empty;

        [DataMember]
        public string LongClickAction { get; set; } = string.Empty;

        /// <summary>
        /// DbOption is a bool in this tool, while the attachment, auto-fill, check box and switch
        /// tools hold it as a short.
        /// </summary>
        [DataMember]
        public bool DbOption { get; set; }

        /// <summary>
        /// The 40 height and 100 width defaults are the same as in the other tools.
        /// </summary>
        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;
    }
}
