/*
 * Holds the serializable settings of a phone call button tool. The display text starts as "Call",
 * and the phone number is kept as a string that starts empty. Other defaults are centred
 * alignment, text size 12 and a 100 by 40 size, and the check-status value and visibility flags
 * start true.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoPhoneCallButtonTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Call";

        [DataMember]
        public string PhoneNumber { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public AddoTextAlignment ToolAlignment { get; set; } = AddoTextAlignment.Center;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public double TextSize { get; set; } = 12;
    }
}
