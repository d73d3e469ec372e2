/*
 * Holds the serializable settings of a text box tool, returned by SetAddoTool for
 * ToolType.AddoTextBox. It gathers label and placeholder text, bindings, length limits, PDF output
 * and status flags. MaxLength uses the literal 10000, while MinLength and InOut read ToolDefault,
 * so only those two follow edits to the constants.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class WelralinTextBoxTool : IWelralinTool
    {
        #region Instance Variables

        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Text Box";

        [DataMember]
        public string PlaceHolderText { get; set; } = string.Empty;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string BindSystemData { get; set; } = string.Empty;

        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;

        /// <summary>
        /// MaxLength defaults to 10000 and MinLength to ToolDefault.MinLength, which is 0.
        /// </summary>
        [DataMember]
        public int MaxLength { get; set; } = 10000;

        [DataMember]
        public int MinLength { get; set; } = ToolDefault.MinLength;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        /// <summary>
        /// Text size is a string here and starts empty, whereas the search box and yes/no tools use
        /// a double of 12.
        /// </summary>
        [DataMember]
        public string TextSize { get; set; } = string.Empty;

        [DataMember]
        public string TextFormat { get; set; } = string.Empty;

        [DataMember]
        public string TextBind { get; set; } = string.Empty;

        [DataMember]
        public string ActionResultTextBind { get; set; } = string.Empty;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public bool IsRequired { get; set; }

        /// <summary>
        /// With no initializer, the alignment starts at WelralinTextAlignment.Left.
        /// </summary>
        [DataMember]
        public WelralinTextAlignment ToolAlignment { get; set; }

        [DataMember]
        public string PDFFieldId { get; set; } = string.Empty;

        [DataMember]
        public string PDFTextColor { get; set; } = string.Empty;

        /// <summary>
        /// PDFTextSize is a double of 12 even though TextSize is a string.
        /// </summary>
        [DataMember]
        public double PDFTextSize { get; set; } = 12;

        [DataMember]
        public string ButtonStatus { get; set; } = string.Empty;

        [DataMember]
        public bool ButtonStatusValue { get; set; } = true;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool IsFocus { get; set; }

        /// <summary>
        /// Starts true, so a new text box is multi-line unless set otherwise; IsFocus and
        /// IsRequired start false.
        /// </summary>
        [DataMember]
        public bool IsMultiLine { get; set; } = true;
        #endregion

    }
}
