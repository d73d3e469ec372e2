/*
 * Tallies the answers given on yes/no, switch and risk-question tools into named counters, and
 * runs a tool's back-end action before moving to the next page. GetAnsweredCount walks the page
 * Rows, and any child rows, and passes each tool to SetSelectedElement, which adds to a shared
 * dictionary keyed by each tool's count field. SetAnsweredCount writes those totals into bound
 * display texts, and GetCountParameters turns them into action parameters. ActionCommand first
 * checks required risk questions, then gathers selected-row parameters into AppBase.Parameters and
 * builds the request. It uploads attachments before or after the cloud call, shows custom messages
 * and, when every step succeeds, refreshes the previous page and navigates on.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Code;
using Telbera.Common.Controls;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using ReturnType = Telbera.MobileAction.Code.ReturnType;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        /// <summary>
        /// This method is required to Set the count label with answered values for all tools
        /// </summary>
        /// <param name="isListItem"></param>
        /// <param name="rowNumber"></param>
        private void SetAnsweredCount(bool isListItem = false, int rowNumber = 0)
        {
            #region DeclareVariables

            // All page rows are used unless the list-item branch below narrows them to one slice.
            List<RowItem> rows = Rows;

            #endregion

            if (isListItem)
            {
                // GetLineBreaker gives an end index and, through count, a start index for the list
                // item at rowNumber.
                int index = GetLineBreaker(rowNumber, out var count);
                index = index + 1;

                // The end index is made inclusive first. For example, index 7 and count 3 become
                // 8, so GetRange(3, 5) takes rows 3 to 7. If the adjusted end does not pass the
                // start, every row is kept.
                if (index > count)
                {
                    rows = Rows.GetRange(count, index - count);
                }
            }

            #region Get Answered Count
            // Totals are computed only over the chosen rows, so a list item's bound labels show
            // counts for its own slice.
            var countDictionary = GetAnsweredCount(rows);
            #endregion

            #region Set Answers

            // With no counters found, bound display texts are left as they are.
            if (countDictionary.Count > 0 && rows != null)
            {
                foreach (var row in rows)
                {
                    if (row.Columns != null)
                    {
                        foreach (var tool in row.Columns)
                        {
                            // Only tools whose display text contains bind variables get a value.
                            // The original DisplayText is kept as the template, and the result
                            // goes into ToolValue.
                            if (!string.IsNullOrEmpty(tool.CustomToolItem?.DisplayText))
                            {
                                var isVairable = QuickAccess.IsBindableString(tool.CustomToolItem?.DisplayText);
                                if (isVairable)
                                {
                                    List<string> variables = QuickAccess.GetTextBindVariables(tool.CustomToolItem?.DisplayText);
                                    if (variables != null && variables.Count > 0)
                                    {
                                        foreach (var variable in variables)
                                        {
                                            // FirstOrDefault on a dictionary yields a pair with a
                                            // null Key when nothing matches, so the empty-key
                                            // check below means the variable has no counter. The
                                            // key match is exact and case-sensitive.
                                            var field = countDictionary.FirstOrDefault(e => e.Key.Equals(variable));

                                            if (!string.IsNullOrEmpty(field.Key))
                                            {
                                                // The counter value replaces the variable within
                                                // DisplayText. For example, a counter of 2 turns a
                                                // text bound to that counter into one showing 2.
                                                tool.CustomToolItem.ToolValue = QuickAccess.ReplaceTextBindVariable(tool.CustomToolItem?.DisplayText, variable, field.Value.ToString());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// this method is required to get a list of logic parameters for counted field
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        private List<ActionParameter> GetCountParameters(List<RowItem> rows = null)
        {
            // When no rows are passed, the whole page is counted.
            var countDictionary = GetAnsweredCount(rows ?? Rows);

            if (countDictionary.Count > 0)
            {
                List<ActionParameter> actionParameters = new List<ActionParameter>();

                foreach (var pair in countDictionary)
                {
                    // Each counter becomes one parameter named after its count field. Any literal
                    // backslash-n sequence in the value is replaced with a line break.
                    actionParameters.Add(new ActionParameter
                    {
                        FieldName = pair.Key,
                        FieldValue = Regex.Replace(pair.Value.ToString(), @"\\n", Environment.NewLine),
                    });
                }

                return actionParameters;
            }
            // An empty list, not null, is returned when nothing was counted, so callers can add it
            // without a check.
            return new List<ActionParameter>();
        }

        /// <summary>
        /// This method is required to get answered count
        /// </summary>
        /// <param name="rows"></param>
        /// <returns></returns>
        private Dictionary<string, int> GetAnsweredCount(List<RowItem> rows)
        {
            // A null rows list gives an empty dictionary.
            Dictionary<string, int> countDictionary = new Dictionary<string, int>();

            if (rows != null)
            {
                foreach (var row in rows)
                {
                    if (row.Columns != null)
                    {
                        foreach (var tool in row.Columns)
                        {
                            // A tool that has child elements is not counted itself. Every column
                            // of its child rows is counted instead, and child rows with null or
                            // empty Columns are skipped.
                            if (tool.CustomToolItem != null && tool.CustomToolItem.HasChildElements)
                            {
                                foreach (var childRow in tool.CustomToolItem?.ChildElements)
                                {
                                    if (childRow.Columns?.Count > 0)
                                    {
                                        foreach (var childtool in childRow.Columns)
                                        {
                                            countDictionary = SetSelectedElement(childtool, countDictionary);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The same dictionary instance is passed through every call and
                                // grows in place.
                                countDictionary = SetSelectedElement(tool, countDictionary);
                            }
                        }
                    }
                }
            }

            return countDictionary;
        }

        /// <summary>
        /// Adds one tool's answer to countDictionary under the count field named by its properties.
        /// Only YesNoOption, RiskQuestion and Switch tools take part. For any other type, answered
        /// stays empty and the dictionary is returned unchanged.
        /// </summary>
        private Dictionary<string, int> SetSelectedElement(CustomTool col, Dictionary<string, int> countDictionary)
        {
            string applicableField = string.Empty;
            string answered = string.Empty;
            // Risk questions replace this with their own QuestionToolType. That value decides
            // whether the answer is read as a switch state or as a yes/no selection.
            string typeOption = "YesNo";

            // The cast matches the tool type, so ToolProperties must hold the matching Addo tool
            // class for that type.
            switch (col.Type)
            {
                case ToolType.YesNoOption:
                    var yesNoTool = (AddoYesNoOptionTool)col.ToolProperties;
                    applicableField = yesNoTool.AnswerOption;
                    answered = yesNoTool.AnswerCountTool;
                    break;
                case ToolType.RiskQuestion:
                    var riskQuestion = (AddoRiskQuestionTool)col.ToolProperties;
                    applicableField = riskQuestion.AnswerOption;
                    answered = riskQuestion.AnswerCountTool;
                    typeOption = riskQuestion.QuestionToolType;
                    break;
                case ToolType.Switch:
                    var switchTool = (AddoSwitchTool)col.ToolProperties;
                    applicableField = switchTool.AnswerOption;
                    answered = switchTool.AnswerCountTool;
                    break;
            }

            // A tool counts only when it names both the answer to look for and the counter to add
            // to.
            if (!string.IsNullOrEmpty(answered) && !string.IsNullOrEmpty(applicableField))
            {
                bool isValueMatch = false;
                // Switch tools, and risk questions whose question type is "Switch", compare their
                // SwitchValue with the wanted option through IsSwitchMatch. The option is
                // converted by ToCustomEnum with On as its second argument.
                if (col.Type == ToolType.Switch && col.CustomToolItem != null)
                {
                    isValueMatch = QuickAccess.IsSwitchMatch(col.CustomToolItem.SwitchValue, applicableField.ToCustomEnum(SwitchValueType.On));
                }
                else if (!string.IsNullOrEmpty(typeOption) && typeOption.Equals("Switch") && col.CustomToolItem != null)
                {
                    isValueMatch = QuickAccess.IsSwitchMatch(col.CustomToolItem.SwitchValue, applicableField.ToCustomEnum(SwitchValueType.On));
                }
                else
                {
                    // For yes/no answers, the option decides which selection counts. Off matches
                    // only an explicit false, so an unanswered (null) selection matches neither
                    // Off nor On, and any other option never matches.
                    switch (applicableField.ToCustomEnum(SwitchValueType.Default))
                    {
                        case SwitchValueType.Off:
                            isValueMatch = col.CustomToolItem?.SelectedYesNo == false;
                            break;
                        case SwitchValueType.On:
                            isValueMatch = col.CustomToolItem?.SelectedYesNo?? false;
                            break;
                    }
                }

                // The counter's current entry is looked up. A null Key means the counter is not
                // yet in the dictionary.
                var field = countDictionary.FirstOrDefault(e => e.Key.Equals(answered));

                // A match adds one, starting at 1. For example, three tools sharing a counter and
                // wanting On, answered true, false and true, give 1, then 1, then 2.
                if (isValueMatch)
                {
                    if (!string.IsNullOrEmpty(field.Key))
                    {
                        countDictionary[answered] = field.Value + 1;
                    }
                    else
                    {
                        countDictionary.Add(answered, 1);
                    }
                }
                else
                {
                    // A non-match still creates the counter at 0, so its bound labels show zero
                    // rather than staying unreplaced. An existing count is never lowered.
                    if (string.IsNullOrEmpty(field.Key))
                    {
                        countDictionary.Add(answered, 0);
                    }
                }
            }

            return countDictionary;
        }

        /// <summary>
        /// Risk Question Command
        /// </summary>
        /// <param name="tool"></param>
        /// <param name="properties"></param>
        /// <param name="toolValue"></param>
        public void RiskQuestionCommand(CustomTool tool, AddoRiskQuestionTool properties, bool toolValue)
        {
            // The second value takes the risk text for the chosen answer. When that text is empty,
            // the previous second value is kept.
            if (toolValue)
            {
                if (!string.IsNullOrEmpty(properties.RiskOptionYes))
                {
                    tool.CustomToolItem.ToolSecondValue = properties.RiskOptionYes;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(properties.RiskOptionNo))
                {
                    tool.CustomToolItem.ToolSecondValue = properties.RiskOptionNo;
                }
            }

            #region This is required because we need to set the total risk count
            // The recount covers every page row, not a list-item slice, so page-wide totals stay
            // current after each answer.
            SetAnsweredCount(false, 0);
            #endregion
        }

        /// <summary>
        /// Search Command
        /// </summary>
        /// <param name="buttonName"></param>
        public async Task SearchCommand(string buttonName)
        {
            // The search bar is found by name among the rows, and its properties give the action
            // code and database option.
            var tool = GetToolFromRows(buttonName, ToolType.SearchBar);
            var toolProperty = (AddoSearchBarTool)tool.ToolProperties;

            // DbOption is converted to short because ActionCommand takes its database option as a
            // short.
            await ActionCommand(tool, toolProperty.BackEndLogic, dbOption: Convert.ToInt16(toolProperty.DbOption));
        }

        /// <summary>
        /// Executes the back end logic of a tool and moves to the next page
        /// </summary>
        /// <param name="tool"></param>
        /// <param name="listItem"></param>
        /// <param name="resultNumber"></param>
        private async Task ActionCommand(CustomTool tool, string backEndLogic, bool listItem = false, int resultNumber = 0, bool isActionButton = false, short dbOption = 0, bool isValidateRequired = false, List<ActionReturnResult> results = null)
        {
            try
            {
                // isSuccess stays true until an attachment, cloud or attachment-script step fails.
                // Once false, it stays false for the rest of the call and blocks navigation.
                var isSuccess = true;
                if (tool != null)
                {
                    List<ActionReturnResult> actionResults = null;
                    ActionRequest actionResult = null;
                    List<ActionParameter> attachmentResults = null;
                    var selectedActionParameters = new List<ActionParameter>();
                    var declareType = string.Empty;
                    var continueExecution = true;
                    // isValidated first holds the risk-question check. After the request is built,
                    // it is replaced by the request's own validation result, and both uses gate
                    // navigation below.
                    var isValidated = IsRiskQuestionsValid(tool);
                    if (isValidated)
                    {
                        IsLoading = true;
                        // The pre-execution message, with false as the second argument, can stop
                        // the whole action by returning false.
                        continueExecution = await ExecuteCustomMessage(tool, false, null, listItem: listItem, resultNumber: resultNumber, isActionButton: isActionButton);
                        if(continueExecution)
                        { 
                            List<List<ActionParameter>> executionList = new List<List<ActionParameter>>();
                            // Selected-row parameters are gathered only for tools with no back-end
                            // logic that name an execution panel.
                            if (string.IsNullOrEmpty(backEndLogic))
                            {
                                #region Adding selected rows based on selctedRowId and ValueKey
                                if (!string.IsNullOrEmpty(tool?.CustomToolItem?.ExecutionPanel))
                                {
                                    // Each selected row's parameters are tagged with IsSelectedRow
                                    // and the panel, so a later run for the same panel can find
                                    // and replace them.
                                    var rowId = GetSelectedRows(tool?.CustomToolItem?.ExecutionPanel);
                                    if (rowId?.Count > 0)
                                    {
                                        foreach (var selectedRow in rowId)
                                        {
                                            var selectedRowParameters = GetActionResult(selectedRow);
                                            if (selectedRowParameters?.Count > 0)
                                            {
                                                foreach (var param in selectedRowParameters)
                                                {
                                                    param.IsSelectedRow = true;
                                                    param.ExecutionPanel = tool?.CustomToolItem?.ExecutionPanel;
                                                }
                                                selectedActionParameters.AddRange(selectedRowParameters);
                                            }
                                        }
                                    }
                                    // Parameters kept from an earlier selection in this panel are
                                    // removed when no current selection has the same field name
                                    // and value. This drops rows the user has deselected.
                                    var selectedParamToBeRemoved = AppBase.Parameters.Where(p => p.IsSelectedRow && p.ExecutionPanel == tool?.CustomToolItem?.ExecutionPanel).ToList();
                                    if (selectedParamToBeRemoved.Count > 0)
                                    {
                                        foreach (var selectedRowParam in selectedParamToBeRemoved)
                                        {
                                            if (!selectedActionParameters.Any(s => s.FieldName == selectedRowParam.FieldName && s.FieldValue == selectedRowParam.FieldValue))
                                            {
                                                this.AppBase.RemoveParameters(selectedRowParam);
                                            }
                                        }
                                    }
                                    executionList?.Add(selectedActionParameters);
                                    foreach (var execList in executionList)
                                    {
                                        if (execList?.Count > 0)
                                        {
                                            foreach (var execItem in execList)
                                            {
                                                // For each selected parameter missing from
                                                // AppBase.Parameters, the whole selection list is
                                                // appended. Names are trimmed and compared ignoring
                                                // case, and values are compared exactly.
                                                if (!this.AppBase.Parameters.Any(e => e.FieldName.Trim().Equals(execItem.FieldName, StringComparison.OrdinalIgnoreCase) && e.FieldValue == execItem.FieldValue))
                                                {
                                                    this.AppBase.Parameters.AddRange(execList);
                                                }
                                            }
                                        }
                                    }
                                }
                                #endregion
                            }

                            #region Making the actual call
                            var attachmentSupport = new AttachmentSupport();
                            var countLabel = GetCountLabel(tool);
                            // The request is built from page values using the database option and
                            // list-item position. isValidateRequired is passed on to
                            // GetActionRequest.
                            actionResult = await GetActionRequest(dbOption, listItem, resultNumber, isValidateRequired);

                            if (results != null)
                            {
                                // Parameters from a previous action's first result are merged with
                                // the request's parameters, then appended to them.
                                MergeActionParameters(results.FirstOrDefault().ActionParameters, actionResult.Parameters);

                                actionResult.Parameters.AddRange(results.FirstOrDefault().ActionParameters);
                            }

                            isValidated = actionResult.IsValidated;
                            actionResult.ActionCode = backEndLogic;
                            attachmentSupport = GetAttachments(tool.CustomToolItem?.ToolId, listItem, resultNumber);
                            var attachmentReturnType = ReturnType.Successful;
                            // A tool counts as an attachment update when it is an action button
                            // with no back-end logic and ShouldAttachmentScript returns true. Such
                            // a tool uploads attachments instead of calling an action.
                            bool isAttachmentUpdate = string.IsNullOrEmpty(backEndLogic) && isActionButton && ShouldAttachmentScript() == true;
                            // When this check fails, no call is made and the method goes straight
                            // to navigation. A button without logic therefore just moves to the
                            // next page.
                            if (isValidated && (!string.IsNullOrEmpty(backEndLogic) || isAttachmentUpdate))
                            {
                                if (actionResult.Parameters == null)
                                {
                                    actionResult.Parameters = new List<ActionParameter>();
                                }
                                // System data is added to the request parameters, which are made
                                // non-null first.
                                actionResult.Parameters = GetSystemData(actionResult.Parameters);

                                executionList.Clear();
                                executionList.Add(actionResult.Parameters);
                                // By default the request runs once with its own parameters.
                                // ExecuteMultiTimes replaces that with one run per selected row of
                                // the execution panel, so no selected rows means no run at all.
                                if (tool.CustomToolItem != null && tool.CustomToolItem.ExecuteMultiTimes)
                                {
                                    executionList = new List<List<ActionParameter>>();
                                    var rowId = GetSelectedRows(tool.CustomToolItem?.ExecutionPanel);
                                    if (rowId?.Count > 0)
                                    {
                                        foreach (var selectedRow in rowId)
                                        {
                                            var parameters = GetActionResult(selectedRow);
                                            if (parameters?.Count > 0)
                                            {
                                                executionList.Add(parameters);
                                            }
                                        }
                                    }
                                }
                                // Starts as a success, so an empty execution list or an offline
                                // device passes the error check below.
                                var resultsInfo = new ActionResponse { IsSuccess = true };
                                foreach (var multiExecList in executionList)
                                {
                                    // Each run gets a fresh parameter list, so one row's values
                                    // never carry into the next run.
                                    actionResult.Parameters = new List<ActionParameter>();
                                    if (multiExecList?.Count > 0)
                                    {
                                        actionResult.Parameters.AddRange(multiExecList);
                                    }

                                    // When offline, no upload or cloud call is made, and
                                    // resultsInfo keeps its current state for the error check
                                    // below.
                                    if (DeviceService.Instance.IsOnline)
                                    {
                                        // An attachment update only uploads, and any result other
                                        // than Unsuccessful counts as success.
                                        if (isAttachmentUpdate)
                                        {
                                            if (attachmentSupport != null && attachmentSupport.Execute)
                                            {
                                                attachmentReturnType = await UploadAttachment(attachmentSupport, actionResult.Parameters, new List<ActionParameter>());
                                                resultsInfo.IsSuccess = attachmentReturnType != ReturnType.Unsuccessful;
                                                // Setting ExecteFirst marks the upload as done, so
                                                // the after-call upload below is skipped.
                                                attachmentSupport.ExecteFirst = true;
                                            }
                                        }
                                        else
                                        {
                                            // Attachments flagged to go first are uploaded before
                                            // the action. The action is sent only when that upload
                                            // returns Successful or AttachmentUpdate, which is
                                            // also the case when no upload ran.
                                            if (attachmentSupport != null && attachmentSupport.Execute && attachmentSupport.ExecteFirst)
                                            {
                                                attachmentReturnType = await UploadAttachment(attachmentSupport, actionResult.Parameters, new List<ActionParameter>());
                                            }
                                            if (attachmentReturnType == ReturnType.Successful || attachmentReturnType == ReturnType.AttachmentUpdate)
                                            {
                                                resultsInfo = await CloudClient.Instance.GetActionResponse(actionResult, 20, 0, 100);
                                            }
                                            else
                                            {
                                                resultsInfo.IsSuccess = false;
                                            }
                                        }
                                    }
                                    // NoCloudError decides success from the response. Its third
                                    // argument is passed as false.
                                    if (QuickAccess.NoCloudError(Page, resultsInfo, false))
                                    {
                                        actionResults = resultsInfo.Results;
                                        // Attachments not flagged to go first are uploaded after
                                        // the call. They receive the first result's parameters, or
                                        // an empty list when there are no results.
                                        if (attachmentSupport != null && attachmentSupport.Execute && !attachmentSupport.ExecteFirst)
                                        {
                                            var attParams = new List<ActionParameter>();
                                            if (actionResults != null && actionResults?.Count > 0)
                                            {
                                                attParams = actionResults[0].ActionParameters ?? new List<ActionParameter>();
                                            }

                                            attachmentReturnType = await UploadAttachment(attachmentSupport, actionResult.Parameters, attParams);
                                            if (attachmentReturnType == ReturnType.Unsuccessful)
                                            {
                                                isSuccess = false;
                                            }
                                        }
                                        // The attachment script runs only while every earlier step
                                        // has succeeded, and its result is error-checked the same
                                        // way.
                                        if (isSuccess)
                                        {
                                            attachmentResults = await ExecuteAttachmentScript(attachmentSupport, actionResult);
                                            isSuccess = QuickAccess.NoCloudError(Page, attachmentResults, false);
                                        }
                                    }
                                    else
                                    {
                                        isSuccess = false;
                                    }
                                    #region Show Custom Messgae on Success After Execution
                                    // In multi-row mode, a Declare response shows its custom
                                    // message after each row while the messages allow execution to
                                    // continue.
                                    if (tool.CustomToolItem != null && isSuccess && tool.CustomToolItem.ExecuteMultiTimes && resultsInfo.ActionType == ActionTypes.Declare.ToString() && continueExecution)
                                    {
                                        continueExecution = await ExecuteCustomMessage(tool, true, actionResults, listItem, resultNumber, true, isActionButton);
                                    }
                                    #endregion
                                }
                                #region Show Custom Messgae on Success After Execution

                                // In single-run mode, the response's action type is recorded for
                                // navigation, and the count label shows the number of results
                                // returned.
                                if (tool.CustomToolItem != null
                                    && isSuccess
                                    && !tool.CustomToolItem.ExecuteMultiTimes
                                    && !isAttachmentUpdate
                                    )
                                {
                                    declareType = resultsInfo.ActionType;
                                    // A null result list shows as 0.
                                    SetCountLabel(countLabel, (actionResults?.Count ?? 0).ToString());
                                    if (resultsInfo.ActionType == ActionTypes.Declare.ToString())
                                    {
                                        continueExecution = await ExecuteCustomMessage(tool, true, actionResults, listItem, resultNumber, true, isActionButton);
                                    }
                                }
                                #endregion
                                // The final post-execution message runs last. Any earlier message
                                // may already have stopped execution.
                                if (continueExecution)
                                {
                                    continueExecution = await ExecuteCustomMessage(tool, true, actionResults, listItem, resultNumber, isActionButton: isActionButton);
                                }
                            }

                            #endregion
                            IsLoading = false;
                        }
                    }
                    else
                    {
                       // When a required risk question is unanswered, only this error is shown. No
                       // call is made and navigation is skipped.
                       await CommonOperations.ShowDialog(Page, Code.Application.Instance.Title, Properties.Resources.ChooseRiskQuestion, null, MessageType.Error);
                    }

                    // Navigation needs every step to have succeeded, every message to have allowed
                    // continuing and both validations to have passed.
                    if (isSuccess && continueExecution && isValidated)
                    {
                        await RefreshPreviousPage(tool);
                        await GoToNextPage(tool.CustomToolItem?.NextPage, tool, backEndLogic, listItem, resultNumber, isActionButton, dbOption, actionResult, actionResults, declareType, attachmentResults, executionPanel: tool?.CustomToolItem?.ExecutionPanel);
                    }
                }

                IsLoading = false;
                // Every completed run is logged with the app, page and tool names, and the error
                // flag set to false.
                CrashesService.TrackInfo(null, null, AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName, tool.CustomToolItem.CustomText, tool.CustomToolItem.Type.ToString(), false);
            }
            catch (Exception ex)
            {
                IsLoading = false;
                // Any exception clears the loading state, is logged with the error flag set, and
                // its message is shown to the user.
                CrashesService.TrackInfo(ex, null, AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName, tool.CustomToolItem.CustomText, tool.CustomToolItem.Type.ToString(), true);
                CommonOperations.ShowErrorDialog(Page, ex.Message, Properties.Resources.Error);
            }
        }

        /// <summary>
        /// Shows a message in the way messageBoxType selects. Only the alert paths wait for the
        /// user and return the dialog's answer.
        /// </summary>
        private async Task<bool> DisplayDialogBox(string title, string message, string messageButton, MessageType messageType, MessageBoxType messageBoxType = MessageBoxType.DisplayAlert, double flashTimeOut = 3)
        {
            // An unknown box type falls back to a modal alert.
            switch (messageBoxType)
            {
                case MessageBoxType.DisplayAlert:
                    return await Page.DisplayDialog(title, message, messageButton, messageType);
                case MessageBoxType.Flash:
                    // A flash message is a toast kept on screen for flashTimeOut seconds, 3 by
                    // default.
                    UserDialogs.Instance.Toast(message, TimeSpan.FromSeconds(flashTimeOut));
                    break;
                case MessageBoxType.PushNotification:
                    NotificationService.ShowNotification(title, message);
                    break;
                // All shows both the toast and the notification, but no modal alert.
                case MessageBoxType.All:
                    UserDialogs.Instance.Toast(message, TimeSpan.FromSeconds(flashTimeOut));
                    NotificationService.ShowNotification(title, message);
                    break;
                default:
                    return await Page.DisplayDialog(title, message, messageButton, messageType);
            }
            // Non-modal messages need no answer, so the caller is always allowed to continue.
            return true;
        }

        /// <summary>
        /// Checks if Risk Questions are valid
        /// </summary>
        /// <returns></returns>
        private bool IsRiskQuestionsValid(CustomTool tool)
        {
            var atLeastOneRiskQuestion = false;
            var isAnyRiskQuestionAnswered = false;
            // The check applies only to buttons that require a risk question. For every other
            // tool, the method returns true.
            if (tool.Type == ToolType.Button && ((AddoButtonTool)tool.ToolProperties).IsAnyRiskQuestionRequired)
            {
                foreach (var row in Rows)
                {
                    var riskToolColumns = row.GetToolColumn(ToolType.RiskQuestion);
                    if (riskToolColumns?.Count > 0)
                    {
                        foreach (var riskTool in riskToolColumns)
                        {
                            if(riskTool.CustomToolItem != null)
                            {
                                atLeastOneRiskQuestion = true;
                                // An answer counts only when ToolValue equals the exact string
                                // "True".
                                isAnyRiskQuestionAnswered |= riskTool.CustomToolItem.ToolValue.Equals(bool.TrueString);
                            }
                        }
                    }
                }
            }
            // The check passes when the page has no risk questions or at least one of them is
            // answered. For example, values "False" and "True" pass, but "False" and "False" fail.
            return !atLeastOneRiskQuestion || isAnyRiskQuestionAnswered;
        }
    }
}
