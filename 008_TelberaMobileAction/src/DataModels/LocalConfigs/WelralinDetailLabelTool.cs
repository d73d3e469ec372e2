/*
 * Defines a detail label settings object for DataContractSerializer, with every property carrying
 * [DataMember]. On deserialization the initializers do not run, so missing members read as null,
 * false or 0 instead of "Label", true or 40.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Runtime.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    [DataContract]
    public class WelralinDetailLabelTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty; //Tool Name

        [DataMember]
        public string DisplayText { get; set; } = "Label"; //Tool display text

        /// <summary>
        /// TextSize is a string, so any numeric use needs parsing, whereas PDFTextSize is a double.
        /// </summary>
        [DataMember]
        public string TextSize { get; set; } = string.Empty;

        [DataMember]
        public bool CurrencyFormat { get; set; }

        [DataMember]
        public bool DisplayAsText { get; set; }

        /// <summary>
        /// There is no initializer, so this holds AddoDisplayAlignment's zero value until set.
        /// </summary>
        [DataMember]
        public AddoDisplayAlignment ToolAlignment { get; set; }

        [DataMember]
        public string TextFormat { get; set; } = string.Empty;

        /// <summary>
        /// DbOption is a bool here, as in AddoLabelTool, not a short.
        /// </summary>
        [DataMember]
        public bool DbOption { get; set; }

        // Color Change
        [DataMember]
        public string FontColor { get; set; } = "#000000";

        /// <summary>
        /// ValueText starts as "Label", the same text as DisplayText, so both show the same string
        /// until one is set.
        /// </summary>
        [DataMember]
        public string ValueText { get; set; } = "Label";

        [DataMember]
        public string BindingName { get; set; } = string.Empty; //Defining the bound variable name

        [DataMember]
        public string BindSystemData { get; set; } = string.Empty;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut; //Binding type in-out (in= default)
        
        [DataMember]
        public int ToolHeight { get; set; } = 40; //Tool Height

        [DataMember]
        public int ToolWidth { get; set; } = 100; //Tool Width

        //PDF Properties
        [DataMember]
        public string PDFFieldId { get; set; } = string.Empty;  //Identifier used to map the form's data element with the PDF Field

        [DataMember]
        public double PDFTextSize { get; set; } = 12;  //Text size used when printig in the pdf

        /// <summary>
        /// CheckStatus starts empty while CheckStatusValue starts true.
        /// </summary>
        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public string LabelStatus { get; set; } = string.Empty;

        [DataMember]
        public string PDFTextColor { get; set; } = string.Empty;
    }
}
