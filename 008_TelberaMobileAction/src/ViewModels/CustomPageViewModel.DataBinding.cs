/*
 * Copies server action results into the page's tools and builds outgoing action requests from the
 * tools' current values. The BindColumn overloads look up each tool's binding name in a parameter
 * list, write the trimmed value into the tool, and pass image buttons on to BindImageButton.
 * SetAppBaseRecords and GetActionResultInfo call the cloud client, and SetComboBoxLoader turns a
 * backend result into picker items. GetActionRequest works the other way: it walks the shared
 * Rows, optionally validates each column, gathers parameters, then merges in AppBase parameters.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Newtonsoft.Json;

using Xamarin.Forms;
using Xamarin.Essentials;

using Telbera.Common.Code;
using Telbera.Common.Extensions;

using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;

using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.DataModels;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.DataModels.LocalConfigs;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        #region method

        /// <summary>
        /// Per-row binding. The lookup matches FieldName case-sensitively against the binding name,
        /// and this overload has no readable-flag check, unlike the clear-text overload below.
        /// </summary>
        private void BindColumn(CustomTool column, List<ActionParameter> propertyList, int rowNumb)
        {
            // if pageType is ListItem or ListItemRefresh then binding is store in row instead of columns
            // Later on Parameters will have all clumns value along with row index
            //
            var para = propertyList.FirstOrDefault(e => e.FieldName == column.CustomToolItem?.BindingName);
            // With no exact match, a parameter named after the binding name plus an underscore is
            // tried, e.g. binding "Status" looks for "Status_". Failing that, the tool's bindable
            // text template is resolved against the whole property list.
            if (para == null)
            {
                // Add for any alert image button which used FieldName_ as a bind parameter
                // Binding name + Underscore to get the value
                //
                string decalreParameter = column.CustomToolItem?.BindingName + "_";
                para = propertyList.FirstOrDefault(e => e.FieldName == decalreParameter);
                if (para != null)
                {
                    column.CustomToolItem.ToolValue = para.FieldValue.SafeTrim();
                }
                else if (!string.IsNullOrEmpty(column.CustomToolItem?.BindableText))
                {
                    column.CustomToolItem.ToolValue = CustomTool.GetParameterText(string.Empty, column.CustomToolItem?.BindableText, propertyList, this);
                }
            }
            else if (!column.CustomToolItem.ToolValue.Equals(para.FieldValue.SafeTrim(), StringComparison.OrdinalIgnoreCase))
            {
                column.CustomToolItem.ToolValue = para.FieldValue.SafeTrim();
            }

            // Image buttons also bind their image, and the row number is passed so the list-item
            // copy of the tool is the one refreshed.
            if (column.Type == ToolType.WelralinImageButton)
            {
                BindImageButton(column, propertyList, rowNumb);
            }
        }

        /// <summary>
        /// Page-level binding. Only readable tools with a binding name take values from the result,
        /// and an exact match overwrites the tool value unconditionally. The underscore fallback is
        /// skipped for tools whose id is listed in clearTextTools. Tools that are not readable or
        /// have no binding name fall back to their bindable text template.
        /// </summary>
        private void BindColumn(CustomTool column, List<ActionParameter> result, List<ClearTextTool> clearTextTools)
        {
            if (column.CustomToolItem != null && column.CustomToolItem.IsReadable && !string.IsNullOrEmpty(column.CustomToolItem?.BindingName))
            {
                var para = result.FirstOrDefault(e => e.FieldName == column.CustomToolItem?.BindingName);
                if (para == null)
                {
                    // A null clearTextTools list means no tool is excluded from the underscore
                    // fallback.
                    if (clearTextTools == null || !clearTextTools.Any(e => e.ToolName == column.CustomToolItem?.ToolId))
                    {
                        // Add for any alert image button which used FieldName_ as a bind parameter
                        // Binding name + Underscore to get the value
                        //
                        string decalreParameter = column.CustomToolItem?.BindingName + "_";
                        para = result.FirstOrDefault(e => e.FieldName == decalreParameter);
                        if (para != null)
                        {
                            column.CustomToolItem.ToolValue = para.FieldValue.SafeTrim();
                        }
                    }
                }
                else
                {
                    column.CustomToolItem.ToolValue = para.FieldValue.SafeTrim();
                }
            }
            else if (!string.IsNullOrEmpty(column.CustomToolItem?.BindableText))
            {
                column.CustomToolItem.ToolValue = CustomTool.GetParameterText(string.Empty, column.CustomToolItem?.BindableText, result, this);
            }

            if (column.Type == ToolType.WelralinImageButton)
            {
                // No row number is passed here, so BindImageButton uses its default of 0.
                BindImageButton(column, result);
            }
        }

        /// <summary>
        /// Casts the tool's properties to the image button type, so it must only be called for
        /// WelralinImageButton columns, as both BindColumn overloads ensure. Binding happens only
        /// for readable tools that are not enabled and have an image binding name.
        /// </summary>
        private void BindImageButton(CustomTool column, List<ActionParameter> result, int rowNumb = 0)
        {
            var imageButton = (WelralinImageButtonTool)column.ToolProperties;
            if (column.CustomToolItem != null && column.CustomToolItem.IsReadable && !string.IsNullOrEmpty(imageButton.ImageBindingName) && !column.CustomToolItem.IsEnable)
            {
                if (!string.IsNullOrEmpty(imageButton?.ImageBindingName))
                {
                    var para = result.FirstOrDefault(e => e.FieldName == imageButton.ImageBindingName);
                    // A null field value leaves the image unchanged. The value is stored untrimmed
                    // as the second value, and SetTool is re-applied so the button redraws from
                    // it.
                    if (para?.FieldValue != null)
                    {
                        column.CustomToolItem.ToolSecondValue = para.FieldValue;
                        column.SetTool(ToolType.WelralinImageButton, imageButton, column.CustomToolItem.IsListItem, rowNumb);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the request with page size 20 and a maximum of 100 pages, using the same argument
        /// shape as GetActionResultInfo. On failure or a cloud error, baseModel comes back
        /// untouched.
        /// </summary>
        public async Task<AppBaseViewModel> SetAppBaseRecords(ActionRequest actionResult, AppBaseViewModel baseModel)
        {
            var actionResultNew = await CloudClient.Instance.GetActionResponse(actionResult, 20, 0, 100);
            if (actionResultNew.IsSuccess && QuickAccess.NoCloudError(Page, actionResultNew))
            {
                if (actionResultNew.Results != null)
                {
                    // Parameters come from the first result only, while Results keeps every row.
                    // An empty result list yields an empty parameter list.
                    baseModel.Parameters = actionResultNew.Results.Count > 0 ? actionResultNew.Results[0].ActionParameters?.ToList() : new List<ActionParameter>();
                    baseModel.Results = actionResultNew.Results;
                }
                else
                {
                    baseModel.Parameters = new List<ActionParameter>();
                }

                // It will add new parameterss which is not processed in backend logice
                if (actionResult.Parameters != null)
                {
                    // Request parameters the server did not return are appended, matched
                    // case-insensitively by name, so server values win. For example, a request
                    // "City"=A and a server "city"=B keep only B.
                    foreach (var para in actionResult.Parameters)
                    {
                        if (!baseModel.Parameters.Any(e => e.FieldName.Equals(para.FieldName, StringComparison.OrdinalIgnoreCase)))
                        {
                            baseModel.Parameters.Add(para);
                        }
                    }
                }
            }

            return baseModel;
        }

        public async Task SetSqlLoader(bool listItem = false, int resultNumber = 0)
        {
            // Both the read and the narrowing below act on this snapshot.
            var rows = Rows; // It must be local instead of property otherwis it make too many attempt and failed
            if (listItem)
            {
                int firstElementRowIndex;
                // GetLineBreaker gives the index of the block's last row and outputs its first
                // row. The increment turns the last index into an exclusive end. For example,
                // first 4 and last 6 become GetRange(4, 3), which covers rows 4 to 6.
                var lineBreakNumber = GetLineBreaker(resultNumber, out firstElementRowIndex);
                // When the break index is not below the row count, no narrowing happens and every
                // row is sent.
                if (lineBreakNumber < rows.Count)
                {
                    ++lineBreakNumber;
                    rows = Rows.GetRange(firstElementRowIndex, lineBreakNumber - firstElementRowIndex);
                }
            }

            await LoadToolBackendLogic(rows, listItem, resultNumber);
        }

        /// <summary>
        /// Fills a combo box's picker from its backend logic. Returns false on a cloud error or an
        /// exception, and true otherwise, including when no backend logic or binding value is set.
        /// Existing binding items are cleared first, so a reload never accumulates old entries.
        /// </summary>
        public async Task<bool> SetComboBoxLoader(CustomTool customTool, IComboBox comboBox, ActionRequest actionResult)
        {
            try
            {
                var comboType = comboBox.GetType();
                if (!string.IsNullOrEmpty(comboType?.Name))
                {
                    var keepItDisable = true;
                    customTool.CustomToolItem?.PickerBindingItems?.Clear();
                    if (!string.IsNullOrEmpty(comboBox.BackEndLogic) && !string.IsNullOrEmpty(comboBox.BindingValue))
                    {
                        // Disabling paging sends 0 for both page size and maximum pages. Otherwise
                        // the combo box's own paging settings apply.
                        var backendResult = await GetActionResultInfo(actionResult, comboBox.BackEndLogic, comboBox.DisablePaging ? 0 : comboBox.PageSize, comboBox.DisablePaging ? 0 : comboBox.MaxPage);
                        if (QuickAccess.NoCloudError(Page, backendResult))
                        {
                            
                            var results = backendResult.Results;
                            if (results?.Count > 0)
                            {
                                // PickerItems is replaced only when rows came back. With zero rows
                                // the old items stay and the tool remains disabled.
                                customTool.CustomToolItem.PickerItems = new Dictionary<string, string>();
                                foreach (var result in results)
                                {
                                    if (result.ActionParameters.Count > 0)
                                    {
                                        // The value column is found case-insensitively by
                                        // BindingValue, and rows lacking it or having an empty
                                        // value are skipped.
                                        var para = result.ActionParameters.FirstOrDefault(e => e.FieldName.ToLower() == comboBox.BindingValue.Trim().ToLower());
                                        if (para != null)
                                        {
                                            var paraValue = !string.IsNullOrEmpty(para.FieldValue) ? para.FieldValue : string.Empty;
                                            if (!string.IsNullOrEmpty(paraValue))
                                            {
                                                var displayText = paraValue;
                                                var bindList = QuickAccess.GetTextBindVariables(comboBox.BindingText.Trim());
                                                var pickerBindingItem = new PickerBindingItem { BindingValues = new List<PickerBindingValue>() };
                                                // With more than one bind variable, the display text
                                                // is built from BindingText tokens that also appear
                                                // in the tool's DisplayText. Each variable is then
                                                // replaced with the row's value.
                                                if (bindList != null && bindList.Count > 1)
                                                {
                                                    // Spaces are removed and both strings are split on
                                                    // '-'. For example, BindingText "X - Y - Z" with
                                                    // DisplayText "X-Z" gives tokens X, Y, Z and X, Z,
                                                    // which are rejoined as "X - Z".
                                                    var displayTextString = customTool.CustomToolItem.DisplayText.Replace(" ", string.Empty).Split('-');
                                                    var bindingTextString = comboBox.BindingText.Replace(" ", string.Empty).Split('-');
                                                    var textFormatList = new List<string>();
                                                    foreach (var str in bindingTextString)
                                                    {
                                                        if (displayTextString.Contains(str)) textFormatList.Add(str);
                                                    }

                                                    displayText = string.Join(" - ", textFormatList.ToArray()).Trim();
                                                    var values = new List<PickerBindingValue>();
                                                    foreach (var variable in bindList)
                                                    {
                                                        var pValue = result.ActionParameters.FirstOrDefault(e => e.FieldName.ToLower() == variable.Trim().ToLower());
                                                        if (pValue != null)
                                                        {
                                                            displayText = QuickAccess.ReplaceTextBindVariable(displayText, variable, pValue.FieldValue);
                                                        }

                                                        // A binding value is requested for every variable,
                                                        // even one the row lacks. In that case a null value
                                                        // is passed.
                                                        var pickerBindingValue = QuickAccess.GetPickerBindingValue(variable, pValue?.FieldValue, comboBox.BindingName);
                                                        if (pickerBindingValue != null) values.Add(pickerBindingValue);
                                                    }

                                                    pickerBindingItem.BindingValues = values ?? new List<PickerBindingValue>();
                                                }
                                                else
                                                {
                                                    // With at most one variable, BindingText names the
                                                    // display column directly. An empty display value
                                                    // falls back to the bound value.
                                                    var pDisplayText = result.ActionParameters.FirstOrDefault(e => e.FieldName.ToLower() == comboBox.BindingText.Trim().ToLower());
                                                    if (pDisplayText != null)
                                                    {
                                                        displayText = !string.IsNullOrEmpty(pDisplayText.FieldValue) ? pDisplayText.FieldValue : paraValue;
                                                    }
                                                }

                                                // The binding item and the picker item share the
                                                // same display text, which pairs the two lists. The
                                                // picker item's value is the bound value.
                                                customTool.CustomToolItem?.AddPickerBindingItem(pickerBindingItem, displayText);
                                                customTool.CustomToolItem?.AddPickerItem(displayText, paraValue);
                                            }
                                        }
                                    }
                                }

                                // The tool is enabled below only if at least one picker item was
                                // added.
                                keepItDisable = customTool.CustomToolItem?.PickerItems.Count == 0;
                            }
                        }
                        else return false;
                    }

                    // Only the type named exactly WelralinComboBoxTool gets enabled and receives
                    // the cancel image. Other combo types keep their state.
                    if (!keepItDisable && comboType.Name.Equals("WelralinComboBoxTool"))
                    {
                        SetToolAccessbility(comboBox.ToolName, true, ActionType.Normal);
                        SetToolImage(comboBox.ToolName, ImageFunctions.GetImageSource(QuickAccess.CancelImage));
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with page and method context, shown to the user, and
                // reported as false.
                CrashesService.TrackInfo(ex, null, AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName, nameof(CustomPageViewModel), nameof(SetComboBoxLoader));
                CommonOperations.ShowErrorDialog(Page, ex.Message, Resources.Error);
                return false;
            }
        }

        /// <summary>
        /// Parses bindings as entries separated by '=', each in the form "toolName^field". For
        /// example, "City^CityName=Zip^PostCode" sets tool City from the field CityName and tool
        /// Zip from PostCode, matching field names case-insensitively.
        /// </summary>
        public void SetPickerBindingValue(string bindings, List<PickerBindingValue> bindingValues = null)
        {
            if (!string.IsNullOrEmpty(bindings))
            {
                var bingingTools = bindings.Split('=')?.ToList();
                if (bingingTools?.Count > 0)
                {
                    foreach (var bingingTool in bingingTools)
                    {
                        if (!string.IsNullOrEmpty(bingingTool))
                        {
                            var binding = bingingTool.Split('^')?.ToList();
                            // Entries without a '^' or with an empty field part are skipped.
                            if (binding?.Count > 1 && !string.IsNullOrEmpty(binding[1]))
                            {
                                var fieldValue = string.Empty;
                                if (bindingValues?.Count > 0)
                                {
                                    fieldValue = bindingValues.FirstOrDefault(e => e.Field.Equals(binding[1], StringComparison.OrdinalIgnoreCase))?.Value ?? string.Empty;
                                }

                                // A missing field, or no bindingValues at all, writes an empty
                                // string, which clears the tool.
                                SetToolValue(binding[0], fieldValue);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value of the first tool, in row order, whose binding name equals
        /// assignVariable exactly. An empty variable or no match gives an empty string.
        /// </summary>
        private string GetAssignValue(string assignVariable)
        {
            if (!string.IsNullOrEmpty(assignVariable))
            {
                foreach (var row in Rows)
                {
                    if (row.Columns != null)
                    {
                        var tool = row.Columns.Where((col) => col.CustomToolItem.BindingName == assignVariable).FirstOrDefault();
                        if (tool != null)
                        {
                            return tool.CustomToolItem?.ToolValue;
                        }
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets the backend code, GET, a non-page code and the media field names on the given
        /// request before sending it. Results start at offset 0 and default to 20 per page over at
        /// most 5 pages.
        /// </summary>
        public async Task<ActionResponse> GetActionResultInfo(ActionRequest actionResult, string backEndLogic, int pageSize = 20, int maxPage = 5)
        {
            actionResult.ActionCode = backEndLogic;
            actionResult.HttpMethod = HttpPost.GET.ToString();
            actionResult.IsPageCode = false;
            actionResult.MediaFields = QuickAccess.GetMediaNames(Rows);
            return await CloudClient.Instance.GetActionResponse(actionResult, pageSize, 0, maxPage);
        }

        /// <summary>
        /// Returns the tool's action parameters, or an empty list, paired with a sort list that is
        /// always empty here.
        /// </summary>
        private Tuple<List<ActionParameter>, List<ActionSort>> GetParameters(CustomTool column)
        {
            var actionParameters = new List<ActionParameter>();
            var sorParameters = new List<ActionSort>();

            if (column?.CustomToolItem != null)
            {
                actionParameters = column.CustomToolItem.ToolActionParameters ?? new List<ActionParameter>();
            }

            return Tuple.Create(actionParameters, sorParameters);
        }

        /// <summary>
        /// Builds a request whose IsValidated flag starts true. Parameters come from every column
        /// when the request is not for a list item or the page type is ListItemRefresh. Otherwise
        /// they come from GetActionResult for the row given by resultNumber.
        /// </summary>
        public async Task<ActionRequest> GetActionRequest(short dbOption = 0, bool listItem = false, int resultNumber = 0, bool isValidateRequired = false)
        {
            var actionResult = new ActionRequest
            {
                DbOption = dbOption,
                MediaFields = QuickAccess.GetMediaNames(Rows),
                HttpMethod = HttpPost.GET.ToString(),

                // if value is false when click on any action that mean it will skip action because of exiting error or nay
                IsValidated = true
            };

            if (Rows != null)
            {
                if (!listItem || AppBase.PageItem.AddoPageType == PageType.ListItemRefresh)
                {
                    foreach (var row in Rows)
                    {
                        if (row.Columns != null)
                        {
                            foreach (var col in row.Columns)
                            {
                                // Validation runs only when requested. A failing column flips
                                // IsValidated to false, shows its own warning, and contributes no
                                // parameters, while the loop carries on, so several dialogs can
                                // appear.
                                string validateError = isValidateRequired ? await col.ValidateTool() : string.Empty;
                                if (string.IsNullOrEmpty(validateError))
                                {
                                    var triplet = GetParameters(col);
                                    actionResult.AddParameters(triplet.Item1 ?? new List<ActionParameter>());
                                    actionResult.AddSortParameters(triplet.Item2 ?? new List<ActionSort>());
                                }
                                else
                                {
                                    actionResult.IsValidated = false;
                                    CommonOperations.ShowErrorDialog(Page, validateError, Resources.Warning);
                                }
                            }
                        }
                    }

                    // Count parameters are appended after all column parameters.
                    var countParameters = GetCountParameters(Rows);
                    if (countParameters?.Count > 0)
                    {
                        actionResult.Parameters.AddRange(countParameters);
                    }
                }
                else
                {
                    actionResult.Parameters = GetActionResult(resultNumber);
                }
            }

            // Guarantees a non-null list for the merge and for callers.
            if (actionResult.Parameters == null)
            {
                actionResult.Parameters = new List<ActionParameter>();
            }

            // Page level System data
            SystemData(null);

            if (AppBase.Parameters != null)
            {
                // if actionResult parameter not catain then add from AppBase parameter which is server parameters.
                //
                foreach (var para in AppBase.Parameters)
                {
                    // An AppBase parameter is skipped only when the same trimmed name
                    // (case-insensitive) with the same value is present. For example, request
                    // "Id"="5" plus AppBase "Id"="7" leaves both entries.
                    if (!actionResult.Parameters.Any(e => e.FieldName.Trim().Equals(para.FieldName, StringComparison.OrdinalIgnoreCase) && e.FieldValue == para.FieldValue))
                    {
                        actionResult.Parameters.Add(para);
                    }
                }

                foreach (var param in actionResult.Parameters)
                {
                    // The two-character sequence backslash-n becomes a carriage return. This
                    // conversion runs only when AppBase.Parameters is non-null.
                    if (!string.IsNullOrEmpty(param.FieldValue) && param.FieldValue.Contains("\\n"))
                    {
                        param.FieldValue = param.FieldValue.Replace("\\n", '\r'.ToString());
                    }
                }
            }
            
            return actionResult;
        }
        #endregion
    }
}
