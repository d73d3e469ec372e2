/*
 * Holds the serializable settings of a line separator tool on a form. Thickness and colour are
 * kept as strings and start empty. The size starts at 100 wide by 40 high, and the check-status
 * value and visibility flags both start true.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoLineSeparatorTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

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

        [DataMember]
        public string LineSeparatorThickness { get; set; } = string.Empty;

        [DataMember]
        public string LineSeparatorColor { get; set; } = string.Empty;
    }

}
