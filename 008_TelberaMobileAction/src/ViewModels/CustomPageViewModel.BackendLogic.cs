/*
 * Fills the tools on a custom page with values that come from back-end logic or from assigned
 * variables. It walks each row's columns in order and recurses into any column whose tool item has
 * child elements. For each leaf column the tool type picks a branch. Combo and search boxes are
 * loaded through SetComboBoxLoader and then given a selection. Label-like and yes/no tools copy
 * one field from the first result row, radio buttons build an option list from every row, and
 * image buttons get text and a picture. Each column is awaited before the next, and a changed tool
 * is re-applied with SetTool.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Telbera.Common.Code;
using ZXing;
using Telbera.MobileAction.Extensions;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
    /// <summary>
    /// Custom page view model.
    /// </summary>
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        /// <summary>
        /// Fills every tool under rows from back-end logic or assigned variables, one column at a
        /// time, awaiting each request before moving on. listItem and resultNumber are passed
        /// unchanged to every GetActionRequest call and to the recursive calls for child elements,
        /// so nested tools are queried with the same context as their container.
        /// </summary>
        private async Task LoadToolBackendLogic(List<RowItem> rows, bool listItem, int resultNumber)
        {
            // Every branch overwrites this local before using it, so this first instance only
            // matters when no branch assigns it.
            Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud.ActionRequest request = new Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud.ActionRequest();

            foreach (var row in rows)
            {
                foreach (var col in row.Columns)
                {
                    // The "== true" test treats a null CustomToolItem as a leaf. A column with
                    // children is handed to the recursive call, and its own tool type is never run
                    // through the switch below.
                    if (col.CustomToolItem?.HasChildElements == true)
                    {
                        await LoadToolBackendLogic(col.CustomToolItem?.ChildElements, listItem, resultNumber);
                    }
                    else
                    {
                        // A continue inside this switch moves on to the next column of the inner
                        // loop, and break leaves the switch. Nothing follows the switch, so both
                        // have the same effect here. Each cast below throws InvalidCastException
                        // if ToolProperties is not of the type the tool type implies.
                        switch (col.Type)
                        {
                            case ToolType.SearchBox2:
                                var searchBox2 = (WelralinSearchBox2Tool)col.ToolProperties;

                                // Three conditions must all hold: back-end logic must be set, the
                                // box must be marked to auto-load, and a binding value must be
                                // present. Otherwise the search box is left untouched.
                                if (!string.IsNullOrEmpty(searchBox2.BackEndLogic) && searchBox2.IsAutoLoad && !string.IsNullOrEmpty(searchBox2.BindingValue))
                                {
                                    request = await GetActionRequest(searchBox2.DbOption, listItem, resultNumber, false);

                                    // The selection and SetTool steps run only when the loader
                                    // reports success. On false, the column keeps whatever state
                                    // SetComboBoxLoader left it in.
                                    if (await SetComboBoxLoader(col, searchBox2, request))
                                    {
                                        // The page-level parameter whose name matches the column's
                                        // DbFieldName, ignoring case, takes precedence over the
                                        // tool's DisplayText. For example, with a parameter
                                        // "CustomerId"="42" and DisplayText "Default", the
                                        // selection is set from "42".
                                        var comboSelectedValue = AppBase.Parameters.FirstOrDefault(e => e.FieldName.Equals(col.DbFieldName, StringComparison.OrdinalIgnoreCase))?.FieldValue;

                                        if (!string.IsNullOrEmpty(comboSelectedValue))
                                        {
                                            col.CustomToolItem?.SetSelectedIndex(comboSelectedValue);
                                        }
                                        else if (!string.IsNullOrEmpty(searchBox2.DisplayText))
                                        {
                                            col.CustomToolItem?.SetSelectedIndex(searchBox2.DisplayText);
                                        }

                                        // A null CustomToolItem makes the lifted comparison false,
                                        // so this fallback is skipped. It runs only on Check pages
                                        // when neither earlier value produced a selection.
                                        if (col.CustomToolItem?.SelectedIndex < 0 && col?.ViewModel?.AppBase?.PageItem?.AddoPageType == PageType.Check)
                                        {
                                            if (col.ColumnParameters?.Count > 0)
                                            {
                                                // On Check pages the column's own parameters are
                                                // searched in the same way, again with DisplayText
                                                // as the second choice. The value from the page
                                                // parameters is discarded here.
                                                comboSelectedValue = col.ColumnParameters.FirstOrDefault(e => e.FieldName.Equals(col.DbFieldName, StringComparison.OrdinalIgnoreCase))?.FieldValue;

                                                if (!string.IsNullOrEmpty(comboSelectedValue))
                                                {
                                                    col.CustomToolItem?.SetSelectedIndex(comboSelectedValue);
                                                }
                                                else if (!string.IsNullOrEmpty(searchBox2.DisplayText))
                                                {
                                                    col.CustomToolItem?.SetSelectedIndex(searchBox2.DisplayText);
                                                }
                                            }
                                        }

                                        // Re-applies the same properties so that the new item list
                                        // and selection take effect on the control.
                                        col.SetTool(ToolType.SearchBox2, col.ToolProperties);
                                    }
                                }

                                break;

                            case ToolType.ComboBox:
                                var combo = (WelralinComboBoxTool)col.ToolProperties;

                                // ComboBoxAutoLoad is a string rather than a flag. "True" or
                                // "TRUE" enable loading, while any other text, such as "1", does
                                // not.
                                if (!string.IsNullOrEmpty(combo.BackEndLogic) && combo.ComboBoxAutoLoad.Equals("true", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(combo.BindingValue))
                                {
                                    request = await GetActionRequest(combo.DbOption, listItem, resultNumber, false);
                                    // Before the load is awaited, the combo is made inaccessible
                                    // with ActionType.None and shows the disconnect image.
                                    SetToolAccessbility(combo.ToolName, false, Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionType.None);
                                    SetToolImage(combo.ToolName, QuickAccess.DisconnectImage.GetImageSource());

                                    if (await SetComboBoxLoader(col, combo, request))
                                    {
                                        var comboSelectedValue = AppBase.Parameters.FirstOrDefault(e => e.FieldName.Equals(col.DbFieldName, StringComparison.OrdinalIgnoreCase))?.FieldValue;

                                        if (!string.IsNullOrEmpty(comboSelectedValue))
                                        {
                                            col.CustomToolItem?.SetSelectedIndex(comboSelectedValue);
                                        }
                                        else if (!string.IsNullOrEmpty(combo.DisplayText))
                                        {
                                            col.CustomToolItem?.SetSelectedIndex(combo.DisplayText);
                                        }

                                        col.SetTool(ToolType.ComboBox, col.ToolProperties);

                                        // Focus is requested only after SetTool, so it lands on
                                        // the control that has just been rebuilt.
                                        if (combo.IsFocus)
                                        {
                                            SetToolFocus(combo.ToolName);
                                        }
                                    }
                                }

                                break;

                            case ToolType.YesNo:
                                var yesNo = (WelralinYesNoOptionTool)col.ToolProperties;

                                // Back-end logic takes precedence. The assigned variable is read
                                // only when no back-end logic is configured.
                                if (!string.IsNullOrEmpty(yesNo.BackEndLogic))
                                {
                                    // Without a binding name the column is skipped entirely, and
                                    // its assigned variable is not used either.
                                    if (string.IsNullOrEmpty(yesNo.BindingName))
                                    {
                                        continue;
                                    }

                                    // DbOption is converted with Convert.ToInt16, so a value
                                    // outside the Int16 range throws OverflowException.
                                    request = await GetActionRequest(Convert.ToInt16(yesNo.DbOption), listItem, resultNumber, false);

                                    var result = await GetActionResultInfo(request, yesNo.BackEndLogic);

                                    if (QuickAccess.NoCloudError(Page, result))
                                    {
                                        var list = result.Results;

                                        if (list?.Count > 0)
                                        {
                                            // Only the first result row is read. A field named
                                            // like BindingName wins over one named like the
                                            // column's DbFieldName, both compared ignoring case.
                                            // If neither exists, the tool keeps its current value.
                                            var parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals(yesNo.BindingName, StringComparison.OrdinalIgnoreCase));
                                            if (parameter != null)
                                            {
                                                col.CustomToolItem.ToolValue = parameter.FieldValue;
                                                col.SetTool(ToolType.YesNo, col.ToolProperties);
                                                // Moves to the next column so that the DbFieldName
                                                // lookup below cannot overwrite the value just set.
                                                continue;
                                            }

                                            parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals(col.DbFieldName, StringComparison.OrdinalIgnoreCase));
                                            if (parameter != null)
                                            {
                                                col.CustomToolItem.ToolValue = parameter.FieldValue;
                                                col.SetTool(ToolType.YesNo, col.ToolProperties);
                                                continue;
                                            }
                                        }
                                    }
                                }
                                else if (!string.IsNullOrEmpty(col.CustomToolItem?.AssignVariable))
                                {
                                    // The tool value comes from GetAssignValue, and the control is
                                    // refreshed right after.
                                    col.CustomToolItem.ToolValue = GetAssignValue(col.CustomToolItem?.AssignVariable);

                                    col.SetTool(ToolType.YesNo, col.ToolProperties);

                                    request = await GetActionRequest(0, false, 0, false);
                                }

                                break;

                            case ToolType.Label:
                                var label = (WelralinLabelTool)col.ToolProperties;

                                if (!string.IsNullOrEmpty(label.BackEndLogic))
                                {
                                    if (string.IsNullOrEmpty(label.BindingName))
                                    {
                                        continue;
                                    }

                                    // Mirrors the yes/no branch, with one extra fallback lookup
                                    // for a field name ending in an underscore.
                                    request = await GetActionRequest(Convert.ToInt16(label.DbOption), listItem, resultNumber, false);
                                    var result = await GetActionResultInfo(request, label.BackEndLogic);

                                    if (QuickAccess.NoCloudError(Page, result))
                                    {
                                        var list = result.Results;

                                        if (list?.Count > 0)
                                        {
                                            // The lookup order is BindingName, then BindingName
                                            // followed by "_", then DbFieldName. For a binding
                                            // name "Total", a row holding only "TOTAL_"=5 sets the
                                            // label to 5.
                                            var parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals(label.BindingName, StringComparison.OrdinalIgnoreCase));
                                            if (parameter != null)
                                            {
                                                col.CustomToolItem.ToolValue = parameter.FieldValue;
                                                col.SetTool(ToolType.Label, col.ToolProperties);
                                                continue;
                                            }

                                            parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals($"{label.BindingName}_", StringComparison.OrdinalIgnoreCase));
                                            if (parameter != null)
                                            {
                                                col.CustomToolItem.ToolValue = parameter.FieldValue;
                                                col.SetTool(ToolType.Label, col.ToolProperties);
                                                continue;
                                            }

                                            parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals(col.DbFieldName, StringComparison.OrdinalIgnoreCase));
                                            if (parameter != null)
                                            {
                                                col.CustomToolItem.ToolValue = parameter.FieldValue;
                                                col.SetTool(ToolType.Label, col.ToolProperties);
                                                continue;
                                            }
                                        }
                                    }
                                }
                                else if (!string.IsNullOrEmpty(col.CustomToolItem?.AssignVariable))
                                {
                                    // Labels without back-end logic take their text from the
                                    // assigned variable.
                                    col.CustomToolItem.ToolValue = GetAssignValue(col.CustomToolItem?.AssignVariable);
                                    col.SetTool(ToolType.Label, col.ToolProperties);

                                    request = await GetActionRequest(0, false, 0, false);
                                }

                                break;

                            case ToolType.TextBox:
                                // Text boxes have no back-end branch. Only an assigned variable
                                // can fill them, and without one the column is left as it is.
                                if (!string.IsNullOrEmpty(col.CustomToolItem?.AssignVariable))
                                {
                                    col.CustomToolItem.ToolValue = GetAssignValue(col.CustomToolItem?.AssignVariable);
                                    col.SetTool(ToolType.TextBox, col.ToolProperties);
                                }

                                break;

                            case ToolType.RadioButtons:
                                var radioButton = (WelralinRadioButtonsTool)col.ToolProperties;

                                // Both back-end logic and a binding name are required. Without a
                                // binding name no request is made at all, which differs from the
                                // label-like branches that skip the column explicitly.
                                if (!string.IsNullOrEmpty(radioButton.BackEndLogic) && !string.IsNullOrEmpty(radioButton.BindingName))
                                {
                                    request = await GetActionRequest(radioButton.DbOption, listItem, resultNumber, false);

                                    var result = await GetActionResultInfo(request, radioButton.BackEndLogic);

                                    if (QuickAccess.NoCloudError(Page, result))
                                    {
                                        var list = result.Results;

                                        if (list?.Count > 0)
                                        {
                                            var bidingName = radioButton.BindingName;
                                            // When no separate text field is named, the value
                                            // field doubles as the display text, giving options
                                            // such as "A^A".
                                            var bindingText = !string.IsNullOrEmpty(radioButton.BindingText) ? radioButton.BindingText : radioButton.BindingName;
                                            var radioList = string.Empty;

                                            // Unlike the other branches, every result row becomes
                                            // a candidate option, not just the first.
                                            foreach (var item in list)
                                            {
                                                if (item.ActionParameters?.Count > 0)
                                                {
                                                    var bindingValue = item.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(bidingName, StringComparison.OrdinalIgnoreCase));
                                                    var bindingTextValue = item.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(bindingText, StringComparison.OrdinalIgnoreCase));

                                                    // A row adds an option only when both its value and
                                                    // its text are non-empty. Rows missing either one
                                                    // are dropped without notice.
                                                    if (!string.IsNullOrEmpty(bindingValue?.FieldValue))
                                                    {
                                                        if (!string.IsNullOrEmpty(bindingTextValue?.FieldValue))
                                                        {
                                                            if (!string.IsNullOrEmpty(radioList))
                                                            {
                                                                // Each option is written as value^text, and options
                                                                // are joined by "=". For example, rows
                                                                // Code=A/Name=Alpha and Code=B/Name=Beta give
                                                                // "A^Alpha=B^Beta".
                                                                radioList = $"{radioList}={bindingValue.FieldValue}^{bindingTextValue.FieldValue}";
                                                            }
                                                            else
                                                            {
                                                                radioList = $"{bindingValue.FieldValue}^{bindingTextValue.FieldValue}";
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // When no row produced an option, the column is
                                            // skipped and the control's existing list stays in
                                            // place.
                                            if (string.IsNullOrEmpty(radioList))
                                            {
                                                continue;
                                            }

                                            // Radio buttons get their list through
                                            // SetRadioButtonList, and SetTool is not called in
                                            // this branch.
                                            col.CustomToolItem?.SetRadioButtonList(radioList);
                                        }
                                    }
                                }

                                break;

                            case ToolType.DetailLabel:
                                var detailLabel = (WelralinDetailLabelTool)col.ToolProperties;

                                if (!string.IsNullOrEmpty(detailLabel.BackEndLogic))
                                {
                                    if (string.IsNullOrEmpty(detailLabel.BindingName))
                                    {
                                        continue;
                                    }

                                    // Same lookup order as the yes/no branch: BindingName first,
                                    // then DbFieldName, read from the first result row only.
                                    request = await GetActionRequest(Convert.ToInt16(detailLabel.DbOption), listItem, resultNumber, false);
                                    var result = await GetActionResultInfo(request, detailLabel.BackEndLogic);

                                    if (QuickAccess.NoCloudError(Page, result))
                                    {
                                        var list = result.Results;

                                        if (list?.Count > 0)
                                        {
                                            var parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals(detailLabel.BindingName, StringComparison.OrdinalIgnoreCase));
                                            if (parameter != null)
                                            {
                                                col.CustomToolItem.ToolValue = parameter.FieldValue;
                                                col.SetTool(ToolType.DetailLabel, col.ToolProperties);
                                                continue;
                                            }

                                            parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals(col.DbFieldName, StringComparison.OrdinalIgnoreCase));
                                            if (parameter != null)
                                            {
                                                col.CustomToolItem.ToolValue = parameter.FieldValue;
                                                col.SetTool(ToolType.DetailLabel, col.ToolProperties);
                                                continue;
                                            }
                                        }
                                    }
                                }
                                else if (!string.IsNullOrEmpty(col.CustomToolItem?.AssignVariable))
                                {
                                    // Sets the value from the assigned variable, but unlike the
                                    // label, yes/no and hidden-label branches it does not call
                                    // SetTool here.
                                    col.CustomToolItem.ToolValue = GetAssignValue(col.CustomToolItem?.AssignVariable);

                                    request = await GetActionRequest(0, false, 0, false);
                                }

                                break;

                            case ToolType.HiddenLabel:
                                var hiddenLabel = (WelralinHiddenLabelTool)col.ToolProperties;

                                if (!string.IsNullOrEmpty(hiddenLabel.BackEndLogic))
                                {
                                    if (string.IsNullOrEmpty(hiddenLabel.BindingName))
                                    {
                                        continue;
                                    }
                                    // Hidden labels follow the yes/no pattern: BindingName is
                                    // tried before DbFieldName, and a successful match re-applies
                                    // the tool.
                                    request = await GetActionRequest(Convert.ToInt16(hiddenLabel.DbOption), listItem, resultNumber, false);
                                    var result = await GetActionResultInfo(request, hiddenLabel.BackEndLogic);

                                    if (QuickAccess.NoCloudError(Page, result))
                                    {
                                        var list = result.Results;

                                        if (list?.Count > 0)
                                        {
                                            var parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals(hiddenLabel.BindingName, StringComparison.OrdinalIgnoreCase));
                                            if (parameter != null)
                                            {
                                                col.CustomToolItem.ToolValue = parameter.FieldValue;
                                                col.SetTool(ToolType.HiddenLabel, col.ToolProperties);
                                                continue;
                                            }

                                            parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals(col.DbFieldName, StringComparison.OrdinalIgnoreCase));
                                            if (parameter != null)
                                            {
                                                col.CustomToolItem.ToolValue = parameter.FieldValue;
                                                col.SetTool(ToolType.HiddenLabel, col.ToolProperties);
                                                continue;
                                            }
                                        }
                                    }
                                }
                                else if (!string.IsNullOrEmpty(col.CustomToolItem?.AssignVariable))
                                {
                                    // Without back-end logic, a hidden label takes its value from
                                    // the assigned variable.
                                    col.CustomToolItem.ToolValue = GetAssignValue(col.CustomToolItem?.AssignVariable);
                                    col.SetTool(ToolType.HiddenLabel, col.ToolProperties);

                                    request = await GetActionRequest(0, false, 0, false);
                                }
                                break;

                            case ToolType.ImageButton:
                                var imageButton = (WelralinImageButtonTool)col.ToolProperties;

                                // A request is made only when back-end logic exists and there is
                                // something to bind. That means a text binding name, an image
                                // binding name, or a bindable original text while DisplayText is
                                // still empty.
                                if (!string.IsNullOrEmpty(imageButton.BackEndLogic)
                                    && (!string.IsNullOrEmpty(imageButton.BindingName) || !string.IsNullOrEmpty(imageButton.ImageBindingName) || (QuickAccess.IsBindableString(col.CustomToolItem?.OriginalText) && string.IsNullOrEmpty(imageButton.DisplayText))))
                                {
                                    // Text, text template and picture are all resolved from this
                                    // one request, using the first result row.
                                    request = await GetActionRequest(imageButton.DbOption, listItem, resultNumber, false);
                                    var result = await GetActionResultInfo(request, imageButton.BackEndLogic);

                                    if (QuickAccess.NoCloudError(Page, result))
                                    {
                                        var list = result.Results;

                                        if (list?.Count > 0)
                                        {
                                            // A direct text binding is trimmed and written to
                                            // DisplayText. A match here also stops the template
                                            // step below, because that step requires DisplayText
                                            // to be empty.
                                            if (!string.IsNullOrEmpty(imageButton.BindingName))
                                            {
                                                var parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals(imageButton.BindingName, StringComparison.OrdinalIgnoreCase));
                                                if (parameter != null)
                                                {
                                                    imageButton.DisplayText = parameter.FieldValue.Trim();
                                                }
                                            }

                                            if (QuickAccess.IsBindableString(col.CustomToolItem?.OriginalText) && string.IsNullOrEmpty(imageButton.DisplayText))
                                            {
                                                // The template step runs only when DisplayText is
                                                // still empty. Each variable in the original text is
                                                // looked up by its exact name, then by the name
                                                // followed by "_". Variables with no matching field
                                                // stay in the text unchanged. If no variable matches
                                                // at all, DisplayText stays empty.
                                                var variables = QuickAccess.GetTextBindVariables(col.CustomToolItem?.OriginalText);

                                                if (variables != null && variables.Count > 0)
                                                {
                                                    var boundText = col.CustomToolItem?.OriginalText;
                                                    foreach (var variable in variables)
                                                    {
                                                        // Field names are trimmed before they are compared,
                                                        // so a field named " Name " still matches the
                                                        // variable "Name".
                                                        var parameter = list[0].ActionParameters.FirstOrDefault(e => string.Equals(e.FieldName.Trim(), variable, StringComparison.OrdinalIgnoreCase));
                                                        if (parameter != null)
                                                        {
                                                            // Each replacement builds on the text produced by the
                                                            // previous one, so every matched variable is
                                                            // substituted in DisplayText.
                                                            imageButton.DisplayText = boundText = QuickAccess.ReplaceTextBindVariable(boundText, variable, parameter.FieldValue);
                                                            continue;
                                                        }

                                                        parameter = list[0].ActionParameters.FirstOrDefault(e => string.Equals(e.FieldName.Trim(), $"{variable}_", StringComparison.OrdinalIgnoreCase));
                                                        if (parameter != null)
                                                        {
                                                            // Only replacements made through the underscore
                                                            // fallback trim the running text.
                                                            imageButton.DisplayText = boundText = QuickAccess.ReplaceTextBindVariable(boundText, variable, parameter.FieldValue).Trim();
                                                            continue;
                                                        }
                                                    }
                                                }
                                            }

                                            // The picture is chosen independently of the text,
                                            // from the field named by ImageBindingName, and its
                                            // value is trimmed.
                                            if (!string.IsNullOrEmpty(imageButton.ImageBindingName))
                                            {
                                                var parameter = list[0].ActionParameters.FirstOrDefault(e => e.FieldName.Equals(imageButton.ImageBindingName, StringComparison.OrdinalIgnoreCase));
                                                if (parameter != null)
                                                {
                                                    imageButton.Picture = parameter.FieldValue.Trim();
                                                }
                                            }

                                            // SetTool is called once, after text and picture are
                                            // both resolved, and only when the result had at least
                                            // one row.
                                            col.SetTool(ToolType.ImageButton, col.ToolProperties);
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }
    }
}
