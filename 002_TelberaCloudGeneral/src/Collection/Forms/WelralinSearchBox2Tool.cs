/*
 * Holds the serializable settings of the second search box variant, returned new by SetAddoTool
 * for ToolType.AddoSearchBox2. It carries display, binding, paging, PDF output and colour-range
 * values, each defaulted by its initializer. Nothing here validates them, so limits such as
 * PageSize or MaxLength are left to the code that reads the tool. Each [DataMember] without an
 * explicit name is serialized under its property name, so renaming a property changes the
 * serialized form.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class WelralinSearchBox2Tool : IWelralinTool
    {
        #region Instance Variables
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string ToolTitle { get; set; } = "Text Box";

        [DataMember]
        public string DisplayText { get; set; } = string.Empty;

        /// <summary>
        /// The default is 30, which matches ToolDefault.ComboMaxLength rather than the 10000 of
        /// ToolDefault.MaxLength used by the text box.
        /// </summary>
        [DataMember]
        public int MaxLength { get; set; } = 30;

        [DataMember]
        public string ListOfItems { get; set; } = string.Empty;

        [DataMember]
        public string DefaultValue { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string BindingValue { get; set; } = string.Empty;

        [DataMember]
        public string BindingText { get; set; } = string.Empty;

        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        [DataMember]
        public string ParentTool { get; set; } = string.Empty;

        [DataMember]
        public string RelatedTool { get; set; } = string.Empty;

        [DataMember]
        public string RiskCategoryType { get; set; } = string.Empty;

        [DataMember]
        public string PDFCircleId { get; set; } = string.Empty;

        [DataMember]
        public string PDFCircleToolId { get; set; } = string.Empty;

        [DataMember]
        public string ComboBoxAutoLoad { get; set; } = string.Empty;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        /// <summary>
        /// This is a double here, whereas WelralinTextBoxTool.TextSize is a string, so values
        /// cannot be copied between the two without conversion.
        /// </summary>
        [DataMember]
        public double TextSize { get; set; } = 12;

        [DataMember]
        public int FilterBoxHeight { get; set; } = 40;

        [DataMember]
        public string CountLabel { get; set; } = string.Empty;

        [DataMember]
        public string PDFFieldId { get; set; } = string.Empty;

        [DataMember]
        public double PDFTextSize { get; set; } = 12;

        [DataMember]
        public string PDFTextColor { get; set; } = string.Empty;

        /// <summary>
        /// IsRequired and the other bools without an initializer, namely IsFreshCopy, DbOption,
        /// DisablePaging and IsFocus, start false.
        /// </summary>
        [DataMember]
        public bool IsRequired { get; set; }

        [DataMember]
        public bool IsFreshCopy { get; set; }

        [DataMember]
        public int PageSize { get; set; } = 20;

        [DataMember]
        public int MaxPage { get; set; } = 5;

        [DataMember]
        public string ButtonStatus { get; set; } = string.Empty;

        [DataMember]
        public bool ButtonStatusValue { get; set; } = true;

        /// <summary>
        /// Both ranges start at 0 because neither has an initializer.
        /// </summary>
        [DataMember]
        public int GreenRange { get; set; }

        [DataMember]
        public int YellowRange { get; set; }

        [DataMember]
        public bool DbOption { get; set; }

        /// <summary>
        /// With no initializer this is WelralinTextAlignment.Left, the zero member.
        /// </summary>
        [DataMember]
        public WelralinTextAlignment ToolAlignment { get; set; }

        /// <summary>
        /// Starts at 0 by default, the same value as ToolDefault.DefaultItemHeight.
        /// </summary>
        [DataMember]
        public int ItemHeight { get; set; }

        [DataMember]
        public bool DisablePaging { get; set; }

        [DataMember]
        public bool IsFocus { get; set; }

        #endregion
    }
}
