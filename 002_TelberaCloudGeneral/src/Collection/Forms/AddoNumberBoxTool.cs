/*
 * Describes a number entry tool as a data contract. It has a title that defaults to "Text Box", a
 * binding name with its InOut setting, and input settings for required entry, focus, currency
 * format and length. MaxLength starts at 10000 and MinLength at 0, so a new instance holds a
 * length range of 0 to 10000.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoNumberBoxTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string ToolTitle { get; set; } = "Text Box";

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public int MaxLength { get; set; } = 10000;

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

        [DataMember]
        public double TextSize { get; set; } = 12;

        /// <summary>
        /// DisplayNumber and DisplayValue are both doubles that start at 0, so a new tool holds
        /// zero rather than an empty value until one is set.
        /// </summary>
        [DataMember]
        public double DisplayNumber { get; set; }

        [DataMember]
        public double DisplayValue { get; set; }

        [DataMember]
        public int MinLength { get; set; }

        [DataMember]
        public bool IsRequired { get; set; }

        [DataMember]
        public bool CurrencyFormat { get; set; }

        [DataMember]
        public bool IsFocus { get; set; }
    }

}
