/*
 * Describes a radio button group tool as a data contract. It has a list of items, a default value,
 * bindings for the value and the text, back-end logic and an action type. The button size starts
 * at 16 and the text size at 12, alongside the usual 100 by 40 tool size.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoRadioButtonsTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        /// <summary>
        /// All the items are held in one string that starts empty. How entries are separated within
        /// it is set by the code that reads it.
        /// </summary>
        [DataMember]
        public string ListOfItems { get; set; } = string.Empty;

        [DataMember]
        public string DefaultValue { get; set; } = string.Empty;

        [DataMember]
        public string ActionType { get; set; } = string.Empty;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string BindingValue { get; set; } = string.Empty;

        [DataMember]
        public string BindingText { get; set; } = string.Empty;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public double ButtonSize { get; set; } = 16;

        [DataMember]
        public double TextSize { get; set; } = 12;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public bool DbOption { get; set; }
    }
}
