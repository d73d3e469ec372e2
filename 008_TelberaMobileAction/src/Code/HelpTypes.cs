/*
 * Data shapes for conditional formatting and confirmation dialogs. Lists of BindingStatus carry
 * the binding name, condition, value, operator and bracket data for a test. FormattingStatus pairs
 * such a list with the ToolFormat entries to apply, and MessageStatus pairs one with a
 * ConfirmationMessageItem. CustomMessages sorts its messages into those shown before execution and
 * those shown after, using each message's ExecuteAfter flag. ConfirmationMessageItem picks its
 * accept and cancel labels from ButtonOne and ButtonTwo, and uses the Yes and No resource strings
 * when a label is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Properties;
using Xamarin.Forms;

namespace Telbera.MobileAction.Code
{
    public class FormatStatus
    {
        public string BindingName { get; set; }

        public WelralinCondition Condition { get; set; }

        public string Value { get; set; }

        public WelralinDataType DataType { get; set; }

        public ToolFormat ToolFormat { get; set; }

        public List<ToolFormat> ToolFormats { get; set; }
    }

    public class BindingStatus
    {
        public string BindingName { get; set; }

        public WelralinCondition Condition { get; set; }

        public string Value { get; set; }

        public WelralinDataType DataType { get; set; }

        public WelralinOperator Operator { get; set; }

        public bool IsGroup { get; set; }

        public WelralinBracketType Bracket { get; set; }
    }

    public class FormattingStatusItem
    {
        public List<FormattingStatus> Formattings { get; set; }

        public string ToolId { get; set; }
    }

    public class FormattingStatus
    {
        public List<BindingStatus> Bindings { get; set; }

        public List<ToolFormat> Tools { get; set; }
    }

    public class MessageStatus
    {
        public List<BindingStatus> Bindings { get; set; }

        public ConfirmationMessageItem Message { get; set; }
    }

    public class CustomMessages
    {
        public string BackendLogic { get; set; }

        public short DbOption { get; set; }

        public bool RunScriptAfter { get; set; }

        public bool HasBeforeExecution
        {
            get
            {
                // A null or empty Messages list yields false before Any is reached.
                if (Messages?.Count > 0)
                    return Messages.Any(e => e.Message?.ExecuteAfter != true);

                return false;
            }
        }

        public bool HasAfterExecution
        {
            get
            {
                // Counts only messages that are non-null and have ExecuteAfter set to true.
                if (Messages?.Count > 0)
                    return Messages.Any(e => e.Message?.ExecuteAfter == true);

                return false;
            }
        }

        public List<MessageStatus> Messages { get; set; }

        /// <summary>
        /// i set this when the confirmation message shows up and no need to set to true again when user press yes.
        /// </summary>
        public bool ShowCustomMessage { get; set; }
    }

    public class ToolFormat
    {
        public string ToolName { get; set; }

        public WelralinFormatType FormatType { get; set; }

        public string Setting { get; set; }
    }

    public class DefaulFontFormats
    {
        public double DefaultFontSize { get; set; }

        public Color DefaultFontColor { get; set; }

        public FontAttributes DefaultFontAttributes { get; set; }

        public Color DefaultBgColor { get; set; }

        public bool IsVisible { get; set; }

        public string PreviousValue { get; set; }

        public bool IsEnable { get; set; }
    }

    public class ConfirmationMessageItem
    {
        public bool ExecuteAfter { get; set; }

        public MessageType MessageType { get; set; }

        public MessageBoxType DialogType { get; set; }

        public string ButtonOne { get; set; }

        public string ButtonTwo { get; set; }

        public string ConfirmationMsg { get; set; }

        public string Title { get; set; }

        public string ConfirmButton { get; set; }

        public string AcceptButton
        {
            get
            {
                // ConfirmButton may be null here. The match is ordinal and
                // case-sensitive: only "ButtonOne" picks ButtonOne, and any other value picks
                // ButtonTwo.
                var result = string.Equals(ConfirmButton, nameof(ButtonOne)) ? ButtonOne : ButtonTwo;
                // An empty chosen label falls back to the Yes resource. For example, with
                // ConfirmButton "ButtonOne" and an empty ButtonOne, the result is Resources.Yes.
                if (String.IsNullOrEmpty(result))
                    result = Resources.Yes;

                return result;
            }
        }

        public string CancelButton
        {
            get
            {
                // This mirrors AcceptButton, so the two properties never read the same field. With
                // ConfirmButton null, ButtonOne "Keep" and ButtonTwo "Delete", accept is "Delete"
                // and cancel is "Keep".
                var result = string.Equals(ConfirmButton, nameof(ButtonOne)) ? ButtonTwo : ButtonOne;
                if (String.IsNullOrEmpty(result))
                    result = Resources.No;

                return result;
            }
        }

        public double FlashTimeOut { get; set; }

        public NextPage NextPage { get; set; }
    }
}
