/*
 * Holds the condition logic and text helpers of the CustomTool control, a vertical StackLayout
 * bound to a tool item and a command. Button enabling parses a condition string into groups of
 * '^'-separated rows, looks each row's field up in the supplied action parameters, compares it by
 * data type, and folds the row and group outcomes left to right with AND/OR into one verdict that
 * keeps or flips the caller's button state. A separate static check tests a single controller
 * condition of Integer, Number or Text type. Tool names are built from the current page item's
 * name, and text is normalized to the platform line break.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Extensions;
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    public partial class CustomTool : StackLayout
    {
        /// <summary>
        /// Form Tool Data
        /// </summary>
        public static readonly BindableProperty ToolProperty = BindableProperty.Create(
            nameof(CustomToolItem), typeof(ToolItem), typeof(CustomTool), null, BindingMode.OneWay);

        /// <summary>
        /// Command to launch from this control over
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(
            nameof(Command),
            typeof(ICommand),
            typeof(CustomTool),
            null,
            BindingMode.OneWay,
            null,
            null,
            null,
            null,
            null);

        /// <summary>
        /// Sets the layout state directly: the fixed AutomationId lets UI automation find every
        /// tool by the same id, and zero spacing stacks the children with no gap between them.
        /// </summary>
        private void InitializeComponent()
        {
            AutomationId = "ToolItem";
            Orientation = StackOrientation.Vertical;
            Spacing = 0;
        }

        /// <summary>
        /// Returns true whenever the condition string is empty or yields no groups. Otherwise it
        /// returns buttonState when the combined conditions hold and its negation when they fail.
        /// Example: with buttonState false, met conditions return false and a failing condition
        /// returns true.
        /// </summary>
        public bool SetEnable(List<ActionParameter> parameters, string condition, bool buttonState)
        {
            if (!string.IsNullOrEmpty(condition))
            {
                List<ButtonCondition> conditionSets = QuickAccess.GetButtonConditions(condition);

                if (conditionSets.Count > 0)
                {
                    bool result = true;
                    bool groupResult = true;
                    // Carries the GroupOperator of the previous group, so the operator stored on a
                    // group joins it to the group after it.
                    string tempConditionOp = string.Empty;

                    bool rowResult = true;
                    bool tempResult = true;

                    foreach (ButtonCondition conditionSet in conditionSets)
                    {
                        // tempRow plays the same role for rows inside one group: it is empty for
                        // the first row and then holds the previous row's joining operator.
                        // tempResult starts true, so a group with no usable rows counts as passed.
                        string tempRow = string.Empty;
                        rowResult = true;
                        tempResult = true;
                        // Snapshot of the operator between the previous group and this one, read
                        // after the row loop; it is empty for the first group.
                        string tempCondOp = tempConditionOp;
                        tempConditionOp = conditionSet.GroupOperator;

                        foreach (string conditionItem in conditionSet.Conditions)
                        {
                            if (!string.IsNullOrEmpty(conditionItem))
                            {
                                bool rowPassed = false;
                                // Each row has the form binding^operator^value^dataType with an
                                // optional fifth rowOperator part. Rows with fewer than four parts
                                // are ignored and leave tempRow unchanged.
                                var parameterString = conditionItem.Split('^');
                                if (parameterString.Length >= 4)
                                {
                                    var bindingName = parameterString[0];
                                    var condOp = parameterString[1];
                                    var condValue = parameterString[2];
                                    // An empty type part defaults to Text; a non-empty part is
                                    // parsed by the project's ToEnum extension.
                                    var dataType = !string.IsNullOrEmpty(parameterString[3]) ?
                                        Extensions.StringExtensions.ToEnum<AddoDataType>(parameterString[3]) 
                                        : AddoDataType.Text;
                                    // Takes the first parameter whose FieldName matches exactly; a
                                    // null parameters list leaves fieldValue null.
                                    var fieldValue = parameters?.FirstOrDefault(e => e.FieldName == bindingName)?.FieldValue;

                                    var tempRowOp = tempRow;
                                    // The fifth part, or AND when it is absent, is the operator
                                    // that joins this row to the next one. It is recorded before
                                    // the field check, so a row whose field is missing still
                                    // passes its operator on.
                                    tempRow = parameterString.Length > 4 ? parameterString[4] : "AND";

                                    // Fallback lookup: the binding name lowercased plus a trailing
                                    // underscore, compared with each FieldName lowercased, so
                                    // 'Qty' matches a parameter named 'qty_' or 'QTY_'.
                                    if (fieldValue == null)
                                    {
                                        var tempkeyValue = bindingName.ToLower() + "_";
                                        fieldValue = parameters?.FirstOrDefault(e => e.FieldName.ToLower() == tempkeyValue)?.FieldValue;
                                    }

                                    // A row whose field is found under neither name is skipped and
                                    // does not change tempResult.
                                    if (fieldValue != null)
                                    {
                                        // Any operator other than the four below leaves rowPassed
                                        // false.
                                        switch (condOp)
                                        {
                                            // '=' is a raw ordinal string comparison for every
                                            // data type, with no trimming or conversion.
                                            case "=":
                                                rowPassed = condValue == fieldValue;
                                                break;
                                            // '[' passes when the field value is strictly less
                                            // than the condition value. Example: Integer with
                                            // condValue '10' and field '7' gives 10 > 7, which is
                                            // true. Text and Boolean test equality instead.
                                            case "[":
                                                switch (dataType)
                                                {
                                                    case AddoDataType.Text:
                                                        rowPassed = condValue.Trim() == fieldValue.Trim();
                                                        break;
                                                    case AddoDataType.Integer:
                                                        rowPassed = condValue.ToInt() > fieldValue.ToInt();
                                                        break;
                                                    case AddoDataType.Number:
                                                        rowPassed = condValue.ToDecimal() > fieldValue.ToDecimal();
                                                        break;
                                                    case AddoDataType.Date:
                                                        rowPassed = condValue.ToDateValue() > fieldValue.ToDateValue();
                                                        break;
                                                    case AddoDataType.DateTime:
                                                        rowPassed = condValue.ToDateTime() > fieldValue.ToDateTime();
                                                        break;
                                                    case AddoDataType.Time:
                                                        rowPassed = condValue.ToTime() > fieldValue.ToTime();
                                                        break;
                                                    case AddoDataType.Boolean:
                                                        rowPassed = condValue.ToBool() == fieldValue.ToBool();
                                                        break;
                                                }
                                                break;
                                            // ']' is the mirror case: it passes when the field
                                            // value is strictly greater than the condition value.
                                            // Text and Boolean again test equality.
                                            case "]":
                                                switch (dataType)
                                                {
                                                    case AddoDataType.Text:
                                                        rowPassed = condValue.Trim() == fieldValue.Trim();
                                                        break;
                                                    case AddoDataType.Integer:
                                                        rowPassed = condValue.ToInt() < fieldValue.ToInt();
                                                        break;
                                                    case AddoDataType.Number:
                                                        rowPassed = condValue.ToDecimal() < fieldValue.ToDecimal();
                                                        break;
                                                    case AddoDataType.Date:
                                                        rowPassed = condValue.ToDateValue() < fieldValue.ToDateValue();
                                                        break;
                                                    case AddoDataType.DateTime:
                                                        rowPassed = condValue.ToDateTime() < fieldValue.ToDateTime();
                                                        break;
                                                    case AddoDataType.Time:
                                                        rowPassed = condValue.ToTime() < fieldValue.ToTime();
                                                        break;
                                                    case AddoDataType.Boolean:
                                                        rowPassed = condValue.ToBool() == fieldValue.ToBool();
                                                        break;
                                                }
                                                break;
                                            // '[]' passes when the two values differ after
                                            // trimming or conversion to the row's data type.
                                            case "[]":
                                                switch (dataType)
                                                {
                                                    case AddoDataType.Text:
                                                        rowPassed = condValue.Trim() != fieldValue.Trim();
                                                        break;
                                                    case AddoDataType.Integer:
                                                        rowPassed = condValue.ToInt() != fieldValue.ToInt();
                                                        break;
                                                    case AddoDataType.Number:
                                                        rowPassed = condValue.ToDecimal() != fieldValue.ToDecimal();
                                                        break;
                                                    case AddoDataType.Date:
                                                        rowPassed = condValue.ToDateValue() != fieldValue.ToDateValue();
                                                        break;
                                                    case AddoDataType.DateTime:
                                                        rowPassed = condValue.ToDateTime() != fieldValue.ToDateTime();
                                                        break;
                                                    case AddoDataType.Time:
                                                        rowPassed = condValue.ToTime() != fieldValue.ToTime();
                                                        break;
                                                    case AddoDataType.Boolean:
                                                        rowPassed = condValue.ToBool() != fieldValue.ToBool();
                                                        break;
                                                }
                                                break;
                                        }

                                        // Rows fold left to right with no precedence. The first
                                        // row sets tempResult, an OR row can turn it back to true,
                                        // and any other operator, AND included, forces false on a
                                        // failed row. The OR test upper-cases the operator, so
                                        // 'or' also counts. Example: A false, then OR B true, then
                                        // AND C false gives false, then true, then false.
                                        if (string.IsNullOrEmpty(tempRowOp))
                                        {
                                            if (!rowPassed)
                                            {
                                                tempResult = false;
                                            }
                                        }
                                        else if (tempRowOp.ToUpper().Equals("OR"))
                                        {
                                            tempResult = tempResult || rowPassed;
                                        }
                                        else
                                        {
                                            if (!rowPassed)
                                            {
                                                tempResult = false;
                                                rowResult = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Groups fold into result the same way, left to right, but here the
                        // operator must equal 'OR' with exact case; any other non-empty value acts
                        // as AND.
                        if (string.IsNullOrEmpty(tempCondOp))
                        {
                            if (!tempResult)
                            {
                                result = false;
                            }
                        }
                        else if (tempCondOp.Equals("OR"))
                        {
                            result = result || tempResult;
                        }
                        else
                        {
                            if (!tempResult)
                            {
                                result = false;
                                groupResult = false;
                            }
                        }
                    }

                    if (!result)
                    {
                        return !buttonState;
                    }

                    return buttonState;
                }
            }

            // Reached when the condition is null or empty, or when GetButtonConditions returns an
            // empty list; true is returned regardless of buttonState.
            return true;
        }

        /// <summary>
        /// Check the controler's conditions.
        /// If conditions are not met the view lock off.
        /// </summary>
        public static bool CheckControllerConditions(ConditionItem conditionItem)
        {
            // A null item passes. Otherwise ConditionType must be non-null, since Equals is called
            // on it, and it is matched against the enum member names Integer, Number and Text. Any
            // other type, or a symbol a type does not handle, passes.
            if (conditionItem != null)
            {
                if (conditionItem.ConditionType.Equals(AddoDataType.Integer.ToString()))
                {
                    // Empty strings count as 0; non-numeric text makes Convert.ToInt32 throw
                    // FormatException, which is not caught here.
                    var conditionValue = !string.IsNullOrEmpty(conditionItem.ConditionValue) ? Convert.ToInt32(conditionItem.ConditionValue) : 0;
                    var currentValue = !string.IsNullOrEmpty(conditionItem.CurrentValue) ? Convert.ToInt32(conditionItem.CurrentValue) : 0;

                    // In this check the bounds are inclusive: ']' requires current >= condition,
                    // '[' requires current <= condition, and '=' requires equality. Example: with
                    // condition 5 and current 5, both ']' and '[' pass.
                    if (conditionItem.Condition == "]" && currentValue < conditionValue)
                    {
                        return false;
                    }

                    if (conditionItem.Condition == "[" && currentValue > conditionValue)
                    {
                        return false;
                    }

                    if (conditionItem.Condition == "=" && currentValue != conditionValue)
                    {
                        return false;
                    }
                }

                // Runs the same three checks as Integer on decimal values, and empty strings again
                // count as 0.
                if (conditionItem.ConditionType.Equals(AddoDataType.Number.ToString()))
                {
                    // Number values are parsed as decimals, so fractions compare too.
                    var conditionValue = !string.IsNullOrEmpty(conditionItem.ConditionValue) ? Convert.ToDecimal(conditionItem.ConditionValue) : 0;
                    var currentValue = !string.IsNullOrEmpty(conditionItem.CurrentValue) ? Convert.ToDecimal(conditionItem.CurrentValue) : 0;

                    if (conditionItem.Condition == "]" && currentValue < conditionValue)
                    {
                        return false;
                    }

                    if (conditionItem.Condition == "[" && currentValue > conditionValue)
                    {
                        return false;
                    }

                    if (conditionItem.Condition == "=" && currentValue != conditionValue)
                    {
                        return false;
                    }
                }

                // Text supports only '=', an exact case-sensitive comparison with no trimming; '['
                // and ']' always pass for Text.
                if (conditionItem.ConditionType.Equals(AddoDataType.Text.ToString()))
                {
                    var conditionValue = conditionItem.ConditionValue;
                    var currentValue = conditionItem.CurrentValue;

                    if (conditionItem.Condition == "=" && currentValue != conditionValue)
                    {
                        return false;
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Builds the identifier for a tool control. Outside a list the name is toolName, prefixed
        /// with the current page item's AddoPageName when that is set. For listed items the result
        /// index is appended, and a non-empty AddoPageName overrides the pageName argument.
        /// Example: toolName 'Save', resultNumber 3, pageName 'Orders' and no current page name
        /// give 'Orders_Save_3'; with no page name at all the result is 'Save_3'.
        /// </summary>
        private string GetToolName(string toolName, bool isListedItem, int resultNumber, string pageName)
        {
            if (!isListedItem)
            {
                return string.IsNullOrEmpty(CurrentPageItem?.AddoPageName) ? 
                    toolName : CurrentPageItem.AddoPageName + "_" + toolName;
            }

            if (!string.IsNullOrEmpty(CurrentPageItem?.AddoPageName))
            {
                pageName = CurrentPageItem.AddoPageName;
            }

            return string.IsNullOrEmpty(pageName) ?
                $"{toolName}_{resultNumber}" :
                $"{pageName}_{toolName}_{resultNumber}";
        }

        /// <summary>
        /// Formatting text by changing all formats of line breaks to Windows Environment.NewLine.
        /// </summary>
        private string FormattingText(string text)
        {
            // Order matters: CRLF is collapsed first so it becomes one break rather than two. A
            // doubled CR then also becomes a single break, and only the remaining lone CRs are
            // converted. Example: "a\r\nb\r\rc" becomes "a\nb\nc". A null text makes Regex.Replace
            // throw ArgumentNullException.
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\r\n", "\n");
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\r\r", "\n");
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\r", "\n");
            // Every LF is then expanded to Environment.NewLine, whose value differs between
            // platforms.
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\n", Environment.NewLine);
            // The pattern \\n matches a literal backslash followed by 'n', so escaped line breaks
            // stored as two characters also become real breaks. It runs after the LF step and does
            // not touch the breaks inserted there.
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\\n", Environment.NewLine);
            // Removes U+FFFC, the Unicode object replacement character, which marks positions of
            // embedded objects in rich text.
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\uFFFC", string.Empty);
            return text;
        }
    }
}
