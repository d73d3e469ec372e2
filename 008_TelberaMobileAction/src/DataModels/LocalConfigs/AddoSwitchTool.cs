/*
 * Defines a switch settings object for DataContractSerializer, which handles only the [DataMember]
 * properties, here all of them. It skips the initializers when reading, so absent members come
 * back null, 0 or false.
 */
using System.Runtime.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Settings for an on/off switch; YesValue and NoValue are the values it binds for on and off.
    /// </summary>
    [DataContract]
    public class AddoSwitchTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Label";

        /// <summary>
        /// bool.TrueString is "True" and bool.FalseString is "False", so both defaults round-trip
        /// through bool.Parse, while custom texts such as "Y" and "N" would not.
        /// </summary>
        [DataMember]
        public string YesValue { get; set; } = bool.TrueString;

        [DataMember]
        public string NoValue { get; set; } = bool.FalseString;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        /// <summary>
        /// ActionStatus is a string here, while AddoScannerTool declares a property of the same
        /// name as bool.
        /// </summary>
        [DataMember]
        public string ActionStatus { get; set; } = string.Empty;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public double TextSize { get; set; } = 16;

        [DataMember]
        public string PDFFieldId { get; set; } = string.Empty;

        [DataMember]
        public bool ListMatch { get; set; }

        [DataMember]
        public short DbOption { get; set; }

        [DataMember]
        public string AnswerCountTool { get; set; } = string.Empty;

        [DataMember]
        public string AnswerOption { get; set; } = string.Empty;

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
