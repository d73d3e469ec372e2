using System;
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Addo Collection tool Date Picker, used to intilize the CollectionForms data fields. 
    /// </summary>
    [DataContract]
    public class AddoDetailDatePickerTool : IAddoTool
    {
        #region Default Variables

        /// <summary>
        /// Like AddoDatePickerTool, but its date defaults come straight from DateTime.Today.
        /// </summary>
        [DataMember]
        public string ToolName { get; set; } = string.Empty; //Tool Name

        [DataMember]
        public string ToolTitle { get; set; } = "Text Box"; //Tool title
        
        //Required
        
        [DataMember]
        public int ToolHeight { get; set; } = 40; //Tool Height

        [DataMember]
        public int ToolWidth { get; set; } = 100; //Tool Width
        
        /// <summary>
        /// DisplayDate uses full ToString and includes a time, while MaxDate and MinDate use the
        /// short date form. Both follow the current culture when the object is created.
        /// </summary>
        [DataMember]
        public string DisplayDate { get; set; } = DateTime.Today.ToString();
        
        [DataMember]
        public string MaxDate { get; set; } = DateTime.Today.ToShortDateString();

        [DataMember]
        public string MinDate { get; set; } = DateTime.Today.ToShortDateString();

        [DataMember]
        public string DateFormat { get; set; } = "";
        


        //BI
        [DataMember]
        public string BindingName { get; set; } = string.Empty; //Defining the bound variable name

        /// <summary>
        /// Binding direction comes from the shared ToolDefault setting.
        /// </summary>
        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut; //Binding type in-out (in= default)

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;
        #endregion Default Variables

    }
}
