using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Addo ComboBox tool object definition. 
    /// </summary>
    [DataContract]
    public class AddoComboBoxTool : IAddoTool
    {
        #region Default Variables

        /// <summary>
        /// A ComboBox and a TextBox start with the same ToolTitle default, "Text Box".
        /// </summary>
        [DataMember]
        public string ToolName { get; set; } = string.Empty; //Tool Name

        [DataMember]
        public string ToolTitle { get; set; } = "Text Box"; //Tool title

        [DataMember]
        public string DisplayText { get; set; } = string.Empty; //Tool display text

        //Required
        
        [DataMember]
        public int ToolHeight { get; set; } = 40; //Tool Height

        [DataMember]
        public int ToolWidth { get; set; } = 100; //Tool Width

        [DataMember]
        public bool IsRequired { get; set; } = false; //Required Y/N 

        //Validation
        [DataMember]
        public int MaxLength { get; set; } = 30; //Max chars to be typed 

        //Multiple Items

        [DataMember]
        public string ListOfItems { get; set; } = string.Empty;

        //Default Value
        [DataMember]
        public string DefaultValue { get; set; } = string.Empty;
        
        //BI
        [DataMember]
        public string BindingName { get; set; } = string.Empty; //Defining the bound variable name

        /// <summary>
        /// BindingValue holds the stored value while BindingText holds the shown text, so the two
        /// may differ for one item.
        /// </summary>
        [DataMember]
        public string BindingValue { get; set; } = string.Empty; //Defining the binding value (usefull when you want to change the value instead of text but show the text)

        [DataMember]
        public string BindingText { get; set; } = string.Empty; //Defining the binding text shown to the user

        /// <summary>
        /// Binding direction comes from the shared ToolDefault setting, so a change there alters
        /// every tool that uses it.
        /// </summary>
        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut; //Binding type in-out (in= default)

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        /// <summary>
        /// ParentTool and RelatedTool hold tool names as text and default to empty.
        /// </summary>
        [DataMember]
        public string ParentTool { get; set; } = string.Empty;

        [DataMember]
        public string RelatedTool { get; set; } = string.Empty;

        [DataMember]
        public string RiskCategoryType { get; set; } = string.Empty;  

        //PDF Circle IDs

        [DataMember]
        public string PDFCircleId { get; set; } = string.Empty;  

        /// <summary>
        /// PDFCircleId and PDFCircleToolId both start empty; PDFFieldId further down is a separate
        /// mapping member.
        /// </summary>
        [DataMember]
        public string PDFCircleToolId { get; set; } = string.Empty;  
        
        [DataMember]
        public string ComboBoxAutoLoad { get; set; } = string.Empty;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public string CountLabel { get; set; } = string.Empty;

        [DataMember]
        public bool Visibility { get; set; } = true;

        /// <summary>
        /// Automatic selection of loaded data is on by default, unlike ComboBoxAutoLoad, which is
        /// text and starts empty.
        /// </summary>
        [DataMember]
        public bool ComboBoxAutoSelectData { get; set; } = true;
        

        #endregion Default Variables

        [DataMember]
        public double TextSize { get; set; } = 12;

        //PDF Properties
        [DataMember]
        public string PDFFieldId { get; set; } = string.Empty;  //Identifier used to map the form's data element with the PDF Field

        /// <summary>
        /// PDF text size is kept apart from the on-screen TextSize; both start at 12.
        /// </summary>
        [DataMember]
        public double PDFTextSize { get; set; } = 12;  //Text size used when printing in the pdf

        [DataMember]
        public string PDFTextColor { get; set; } = string.Empty;

        [DataMember]
        public bool IsFreshCopy { get; set; } = false;

        [DataMember]
        public bool DbOption { get; set; } = false;

        [DataMember]
        public bool DisablePaging { get; set; }

        /// <summary>
        /// The same paging defaults as the button: 20 per page and at most 5 pages, with
        /// DisablePaging false.
        /// </summary>
        [DataMember]
        public int PageSize { get; set; } = 20;

        [DataMember]
        public int MaxPage { get; set; } = 5;

        [DataMember]
        public bool IsFocus { get; set; }

        #region CR
        [DataMember]
        public string ButtonStatus { get; set; } = string.Empty;
        [DataMember]
        public bool ButtonStatusValue { get; set; } = true;
        #endregion CR
        
        /// <summary>
        /// GreenRange and YellowRange have no initializer, so both start at zero.
        /// </summary>
        [DataMember]
        public int GreenRange { get; set; }

        [DataMember]
        public int YellowRange { get; set; }


    }
}
