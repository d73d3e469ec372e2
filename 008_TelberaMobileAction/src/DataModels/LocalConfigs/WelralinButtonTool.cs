/*
 * Holds one button's settings as plain properties with defaults, so a new instance is usable at
 * once: empty text for most strings, a 40 by 100 size, centred alignment, visible, with its
 * message box on. Nothing here checks or links values; paired settings such as ButtonStatus and
 * ButtonStatusValue are left to whatever code reads them.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Settings for a button, covering its action, paging, messages and confirmation.
    /// </summary>
    public class WelralinButtonTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Submit";
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// new short() is 0, the same as leaving the value unset.
        /// </summary>
        public short DbOption { get; set; } = new short();
        public string BindingName { get; set; } = string.Empty;
        /// <summary>
        /// The explicit false here and on IsFreshCopy and RefreshPreviousPage matches what an unset
        /// bool already holds.
        /// </summary>
        public bool DisablePaging { get; set; } = false;
        public bool IsFreshCopy { get; set; } = false;
        /// <summary>
        /// Default paging shows 20 rows a page with at most 5 pages.
        /// </summary>
        public int PageSize { get; set; } = 20;
        public int MaxPage { get; set; } = 5;
        /// <summary>
        /// Defaults to 10, apart from PageSize's 20; nothing here ties the two together.
        /// </summary>
        public int PageIndexSize { get; set; } = 10;
        public string ActionAppName { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        /// <summary>
        /// Stored as the enum name, so it starts out as "None".
        /// </summary>
        public string ActionType { get; set; } = ActionTypes.None.ToString();
        /// <summary>
        /// The box is on by default, but CustomMessage, MessageHeader and MessageButton start
        /// empty, so a new button has no message text of its own.
        /// </summary>
        public bool ShowMessageBox { get; set; } = true;
        public string CustomMessage { get; set; } = string.Empty;
        public string MessageHeader { get; set; } = string.Empty;
        public string MessageButton { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public AddoTextAlignment ToolAlignment { get; set; } = AddoTextAlignment.Center;
        public string ButtonStatus { get; set; } = string.Empty;
        public string ListActions { get; set; } = string.Empty;
        public string ListMessages { get; set; } = string.Empty;
        public string OperationBackendLogic { get; set; } = string.Empty;
        /// <summary>
        /// Starts true, while ButtonStatus starts empty.
        /// </summary>
        public bool ButtonStatusValue { get; set; } = true;
        public bool RefreshPreviousPage { get; set; } = false;
        public bool FlashAlert { get; set; }
        public short OperationDbOption { get; set; }
        public bool OperationExecuteAfter { get; set; }
        /// <summary>
        /// Icon and HeaderToolIcon have no initializer and stay null until set, unlike most strings
        /// in this class.
        /// </summary>
        public string Icon { get; set; }
        public string ClearText { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// Font Size
        /// </summary>
        public double TextSize { get; set; } = 16;
        public string BackGroundColor { get; set; } = string.Empty;
        public string FontColor { get; set; } = string.Empty;
        /// <summary>
        /// Free text defaulting to "Button"; nothing here limits it to known values.
        /// </summary>
        public string ButtonType { get; set; } = "Button";
        public bool RefreshAccessPage { get; set; }
        public string ConfirmationMsg { get; set; } = string.Empty;
        public string ButtonOne { get; set; } = string.Empty;
        public string ButtonTwo { get; set; } = string.Empty;
        /// <summary>
        /// Names which confirmation button is preselected and defaults to "ButtonOne".
        /// </summary>
        public string SelectedConfirmationButton { get; set; } = "ButtonOne";
        /// <summary>
        /// No initializer, so it holds the enum's zero value.
        /// </summary>
        public MessageBoxType MessageBoxType { get; set; }
        public string HeaderToolIcon { get; set; }
        public bool ChooseMultipleItems { get; set; }
        /// <summary>
        /// Starts at 0, and nothing here checks its range.
        /// </summary>
        public int EnableButtonAt { get; set; }
        public bool IsAnyRiskQuestionRequired { get; set; }
        public bool UpdatedToLatest { get; set; }
        public string MultipleTools { get; set; } = string.Empty;
    }
}
