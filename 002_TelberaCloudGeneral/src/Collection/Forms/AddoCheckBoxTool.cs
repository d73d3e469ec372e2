using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Settings for a check box.
    /// </summary>
    [DataContract]
    public class AddoCheckBoxTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Label";

        /// <summary>
        /// YesNo holds the state as text, starting as bool.FalseString ("False"), so compare it as
        /// a string, not as a bool.
        /// </summary>
        [DataMember]
        public string YesNo { get; set; } = bool.FalseString;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        /// <summary>
        /// ActionStatus starts true, while ActionAppName and ActionPage start empty.
        /// </summary>
        [DataMember]
        public bool ActionStatus { get; set; } = true;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public double TextSize { get; set; } = 16;

        [DataMember]
        public string PDFFieldId { get; set; } = string.Empty;

        /// <summary>
        /// ButtonStatus and ButtonStatusValue form a second pair, separate from CheckStatus and
        /// CheckStatusValue below. Both of the Value flags start true.
        /// </summary>
        [DataMember]
        public string ButtonStatus { get; set; } = string.Empty;

        [DataMember]
        public bool ButtonStatusValue { get; set; } = true;

        /// <summary>
        /// IsFreshCopy and ListMatch have no initializer, so both start false.
        /// </summary>
        [DataMember]
        public bool IsFreshCopy { get; set; }

        [DataMember]
        public bool ListMatch { get; set; }

        [DataMember]
        public short DbOption { get; set; }

        [DataMember]
        public string AnswerCountTool { get; set; } = string.Empty;

        [DataMember]
        public string AnswerOption { get; set; } = string.Empty;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;
    }
}
