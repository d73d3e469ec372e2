using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// This panel helps define various collections of tools in a single check or visibility.
    /// </summary>
    [DataContract]
    public class AddoDetailPanel : IAddoTool
    {
        /// <summary>
        /// CheckStatus has no initializer and is null by default, and CheckStatusValue defaults to
        /// false, unlike most other tools.
        /// </summary>
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string CheckStatus { get; set; }

        [DataMember]
        public bool CheckStatusValue { get; set; }

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public int ToolHeight { get; set; } = 40;
    }
}
