/*
 * Defines a label settings object marked [DataContract], so DataContractSerializer writes and
 * reads exactly the members tagged [DataMember], which here is every property. The initializers
 * apply only on normal construction. DataContractSerializer runs neither constructors nor
 * initializers when reading, so a member absent from the input keeps its type default (null, 0 or
 * false), not the values shown here.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Runtime.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    [DataContract]
    public class AddoLabelTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Label";

        [DataMember]
        public string TextSize { get; set; } = string.Empty;

        [DataMember]
        public string TextFormat { get; set; } = string.Empty;

        /// <summary>
        /// Colors are kept as hex strings, with black text on a white background by default.
        /// </summary>
        [DataMember]
        public string FontColor { get; set; } = "#000000";

        [DataMember]
        public string BackGroundColor { get; set; } = "#FFFFFF";

        [DataMember]
        public bool CurrencyFormat { get; set; }

        [DataMember]
        public bool DisplayAsText { get; set; }

        [DataMember]
        public string LabelStatus { get; set; } = string.Empty;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string BindSystemData { get; set; } = string.Empty;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        /// <summary>
        /// Starts from the shared ToolDefault.DefaultInOut rather than a literal, so changing that
        /// constant changes the default for every tool that uses it.
        /// </summary>
        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public int DisplayMaxLength { get; set; } = 250;

        [DataMember]
        public string PDFFieldId { get; set; } = string.Empty;

        [DataMember]
        public double PDFTextSize { get; set; } = 12;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public string LabelDisplayFormat { get; set; } = string.Empty;

        /// <summary>
        /// DbOption is a bool in this class, not the short used by most of the other tools.
        /// </summary>
        [DataMember]
        public bool DbOption { get; set; }

        [DataMember]
        public bool ShowUrl { get; set; }

        [DataMember]
        public string UrlText { get; set; } = string.Empty;

        [DataMember]
        public string UrlBindingName { get; set; } = string.Empty;

        [DataMember]
        public bool ReadMore { get; set; }

        /// <summary>
        /// There is no initializer, so this holds AddoDisplayAlignment's zero value until set.
        /// </summary>
        [DataMember]
        public AddoDisplayAlignment ToolAlignment { get; set; }

        [DataMember]
        public string PDFTextColor { get; set; } = string.Empty;

        [DataMember]
        public bool ShowColorCircle { get; set; }
    }

}
