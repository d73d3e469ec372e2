/*
 * Describes a button tool used in a list, serialized as a data contract. It combines look settings
 * (text "Submit", centred alignment, text size 12, a 100 by 40 size) with action settings:
 * back-end logic, a binding name, a target app name and page, and an action type. It also has an
 * image binding name and an image visibility flag that starts false.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoListButtonTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Submit";

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        /// <summary>
        /// Stored as the name of ActionTypes.None, so a new button holds that enum member's text
        /// rather than an empty string. Code reading it compares strings, not enum values.
        /// </summary>
        [DataMember]
        public string ActionType { get; set; } = ActionTypes.None.ToString();

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string BackGroundColor { get; set; } = string.Empty;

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

        [DataMember]
        public bool DbOption { get; set; }

        [DataMember]
        public bool IsFreshCopy { get; set; }

        [DataMember]
        public string ImageBindingName { get; set; } = string.Empty;

        [DataMember]
        public bool ImageVisibility { get; set; }
    }

}
