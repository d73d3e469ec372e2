using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// A spacer holding only the settings shared by all tools.
    /// </summary>
    [DataContract]
    public class AddoBlankPanelTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        /// <summary>
        /// The 40 by 100 defaults match the other tools, so a spacer built in code has the same
        /// default size as any of them.
        /// </summary>
        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;
    }
}
