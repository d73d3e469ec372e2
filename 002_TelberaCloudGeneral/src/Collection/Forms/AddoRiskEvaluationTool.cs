/*
 * Holds the serializable settings of a risk evaluation tool. The display text starts as "Text
 * Box", and a binding name carries an InOut setting taken from ToolDefault.DefaultInOut.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoRiskEvaluationTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Text Box";

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        /// <summary>
        /// The evaluation type is a free string that starts as "Text", and no enum restricts its
        /// values here.
        /// </summary>
        [DataMember]
        public string EvaluationType { get; set; } = "Text";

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
