/*
 * Holds the serializable settings of a risk question tool, which SetAddoTool creates with defaults
 * for ToolType.AddoRiskQuestion. Height, width and DisplayText repeat ToolDefault's values as
 * literals, so editing ToolDefault does not change them. Only InOut reads ToolDefault when an
 * instance is constructed.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class WelralinRiskQuestionTool : IWelralinTool
    {
        #region Instance Variables

        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Label";

        /// <summary>
        /// The yes/no answer is kept as text; bool.FalseString makes the initial value "False",
        /// which bool.TryParse reads back case-insensitively.
        /// </summary>
        [DataMember]
        public string YesNo { get; set; } = bool.FalseString;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        /// <summary>
        /// This is a bool here but a string in WelralinYesNoOptionTool, so the two do not serialize
        /// the same way.
        /// </summary>
        [DataMember]
        public bool ActionStatus { get; set; } = true;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        /// <summary>
        /// Set from ToolDefault.DefaultInOut, the name of InOutType.In, so a new tool starts as
        /// "In".
        /// </summary>
        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;
        
        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        /// <summary>
        /// IsFreshCopy, ListMatch and DbOption have no initializer and start false.
        /// </summary>
        [DataMember]
        public bool IsFreshCopy { get; set; }

        [DataMember]
        public bool ListMatch { get; set; }

        [DataMember]
        public bool DbOption { get; set; }

        #endregion
    }
}
