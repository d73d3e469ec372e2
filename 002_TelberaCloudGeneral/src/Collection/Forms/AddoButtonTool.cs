/*
 * Describes one button on a form as a data contract. Every public property is a [DataMember] with
 * its starting value set in its initializer. The class has no methods, so the code that acts on
 * these settings lives elsewhere. It implements IAddoTool, so AddoColumnTool can hold it in its
 * AddoTool property.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// The initializers only run when the object is built with new. DataContractSerializer creates
    /// instances without running constructors or initializers. A member missing from the stored
    /// data therefore comes back as null, 0 or false rather than the value shown here.
    /// </summary>
    [DataContract]
    public class AddoButtonTool : IAddoTool
    {
        #region Default

        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Submit";

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public string ActionPage { get; set; } = string.Empty;

        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;

        /// <summary>
        /// PageSize 20, MaxPage 5 and PageIndexSize 10 are plain integers. Nothing in this class
        /// checks them for zero or negative values.
        /// </summary>
        [DataMember]
        public int PageSize { get; set; } = 20;

        [DataMember]
        public int MaxPage { get; set; } = 5;

        [DataMember]
        public int PageIndexSize { get; set; } = 10;

        /// <summary>
        /// Stored as the enum member's name, not its number. ActionTypes.None.ToString() yields
        /// "None". Anything compared against it must use the same name text.
        /// </summary>
        [DataMember]
        public string ActionType { get; set; } = ActionTypes.None.ToString();

        [DataMember]
        public bool ShowMessageBox { get; set; } = true;

        [DataMember]
        public string CustomMessage { get; set; } = string.Empty;

        [DataMember]
        public string MessageHeader { get; set; } = string.Empty;

        [DataMember]
        public string MessageButton { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public AddoTextAlignment ToolAlignment { get; set; } = AddoTextAlignment.Center;

        /// <summary>
        /// ButtonStatus, CheckStatus and ListActions start empty, while their bool partners start
        /// true. The string and the bool members are kept and serialized separately.
        /// </summary>
        [DataMember]
        public string ButtonStatus { get; set; } = string.Empty;

        [DataMember]
        public string ListActions { get; set; } = string.Empty;

        [DataMember]
        public bool ButtonStatusValue { get; set; } = true;

        [DataMember]
        public string ClearText { get; set; } = string.Empty;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        #endregion Default

        [DataMember]
        public double TextSize { get; set; } = 12;

        [DataMember]
        public bool IsFreshCopy { get; set; } = false;

        [DataMember]
        public bool DbOption { get; set; } = false;

        [DataMember]
        public string ButtonType { get; set; } = "Button";

        [DataMember]
        public string ConfirmationMsg { get; set; } = string.Empty;

        [DataMember]
        public string ButtonOne { get; set; } = string.Empty;

        [DataMember]
        public string ButtonTwo { get; set; } = string.Empty;

        /// <summary>
        /// The default text "ButtonOne" is the name of the ButtonOne property above. A string
        /// comparison against that name is what links them.
        /// </summary>
        [DataMember]
        public string SelectedConfirmationButton { get; set; } = "ButtonOne";

        [DataMember]
        public bool DisablePaging { get; set; }

        [DataMember]
        public bool FlashAlert { get; set; }

        /// <summary>
        /// Icon, HeaderToolIcon, BackGroundColor and FontColor have no initializer, so they are
        /// null on a fresh object, not empty strings.
        /// </summary>
        [DataMember]
        public string Icon { get; set; }

        [DataMember]
        public bool RefreshPreviousPage { get; set; }

        [DataMember]
        public string HeaderToolIcon { get; set; }

        [DataMember]
        public bool IsAnyRiskQuestionRequired { get; set; }

        [DataMember]
        public string BackGroundColor{ get; set; }

        [DataMember]
        public string FontColor { get; set; }
    }
}
