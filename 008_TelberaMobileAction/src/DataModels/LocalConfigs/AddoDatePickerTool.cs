/*
 * Date picker settings marked as a data contract, so a DataContractSerializer reads and writes
 * exactly the members tagged DataMember, which here is every property. That serializer creates the
 * object without running its constructor. Property initializers, including the current-date ones,
 * therefore apply only to instances built with new. Members missing from serialized data arrive as
 * null, false or zero.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Runtime.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Date Picker tool object definition
    /// </summary>
    [DataContract]
    public class AddoDatePickerTool : IAddoTool
    {
        #region Default Variables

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
        /// The initializer runs on each construction, so DisplayDate, MaxDate and MinDate each take
        /// ToolDefault.GetCurrentDate at the moment the object is created.
        /// </summary>
        [DataMember]
        public string DisplayDate { get; set; } = ToolDefault.GetCurrentDate;

        [DataMember]
        public bool CurrentDate { get; set; } = true;

        [DataMember]
        public bool DateEnableDisable { get; set; } = true;

        /// <summary>
        /// DisplayTime starts as the string "00:00", and CurrentTime starts true.
        /// </summary>
        [DataMember]
        public string DisplayTime { get; set; } = "00:00";
        

        [DataMember]
        public bool CurrentTime { get; set; } = true;

        /// <summary>
        /// DateCondition starts as "=", but UseDateCondition has no initializer and starts false.
        /// </summary>
        [DataMember]
        public string DateCondition { get; set; } = "=";

        /// <summary>
        /// DateSelection starts as the string "Date".
        /// </summary>
        [DataMember]
        public string DateSelection { get; set; } = "Date";

        [DataMember]
        public string MaxDate { get; set; } = ToolDefault.GetCurrentDate;

        [DataMember]
        public string MinDate { get; set; } = ToolDefault.GetCurrentDate;

        /// <summary>
        /// DateFormat starts as an empty string, and ForceFormat starts false.
        /// </summary>
        [DataMember]
        public string DateFormat { get; set; } = "";
        
        //BI
        [DataMember]
        public string BindingName { get; set; } = string.Empty; //Defining the bound variable name

        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut; //Binding type in-out (in= default)

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;
        #endregion Default Variables

        /// <summary>
        /// TextSize starts at 12 here, where most other tools start at 16.
        /// </summary>
        [DataMember]
        public double TextSize { get; set; } = 12;

        [DataMember]
        public bool IsFocus { get; set; }

        [DataMember]
        public bool UseDateCondition { get; set; }

        [DataMember]
        public bool ForceFormat { get; set; }
    }
}
