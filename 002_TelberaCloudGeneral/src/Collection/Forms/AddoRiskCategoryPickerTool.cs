/*
 * Holds the serializable settings of a risk category picker tool. DisplayText, ValueText and
 * ItemControlValue all start as "Label". The binding name starts empty, and InOut takes
 * ToolDefault.DefaultInOut. The size starts at 100 by 40, and the check-status value and
 * visibility flags start true.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoRiskCategoryPickerTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Label";

        [DataMember]
        public string ValueText { get; set; } = "Label";

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string ItemControlValue { get; set; } = "Label";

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
    }
}
