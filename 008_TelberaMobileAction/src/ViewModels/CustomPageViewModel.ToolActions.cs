/*
 * Builds action parameters from the page's rows, changes tool state by tool id, composes and sends
 * email, and passes button, list, yes/no, checkbox and switch events to ActionCommand. Tools are
 * found by name through GetToolFromRows, and the setters that walk the shared Rows collection
 * change every tool carrying the given id, not just the first. Result parameters come either from
 * slicing Rows at ResultListButton tools or from row groups that GetSelectedRows splits at
 * separator rows. The button and list handlers replace AppBase.Parameters when a list is passed
 * in, take back-end logic and a database option from the tool's properties, run ActionCommand, and
 * log the outcome through CrashesService.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Code;
using Telbera.Common.Controls;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Services;
using Plugin.ContactService;
using Plugin.Media.Abstractions;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Models;
using Newtonsoft.Json;
using Plugin.Media;
using Xamarin.Forms;
using Xamarin.Essentials;
using ToolType = Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolType;
using Attachment = Telbera.Cloud.Apps.IxlaLix.Client.Portable.Attachment;
using Resources = Telbera.MobileAction.Properties.Resources;
using Microsoft.EntityFrameworkCore;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        #region ActionResult
        /// <summary>
        /// Collects the parameters for one result section, where resultNumber is the zero-based
        /// index of a ResultListButton counted across the whole page. Returns null when
        /// AppBase.Results has no entry at that index, or when no parameters are found.
        /// </summary>
        private List<ActionParameter> GetActionResult(int resultNumber)
        {
            if (AppBase.Results.Count <= resultNumber)
            {
                return null;
            }

            // Starts at -1 so that the first ResultListButton met brings the count to 0. The count
            // rises once per button tool, not once per row.
            var resultCount = -1;
            var parameter = new List<ActionParameter>();
            var countParameter = new List<ActionParameter>();
            var rowItems = new List<RowItem>();
            for (var i = 0; i < Rows.Count; i++)
            {
                var isResultTool = false;
                // Each row is copied without its ResultListButton columns, so the button itself
                // never adds parameters.
                var rowItem = new RowItem { Columns = new List<CustomTool>() };
                foreach (var custom in Rows[i].Columns)
                {
                    if (custom.Type == ToolType.ResultListButton)
                    {
                        resultCount += 1;
                        isResultTool = true;
                        continue;
                    }
                    rowItem.Columns.Add(custom);
                }
                rowItems.Add(rowItem);

                // Rows without a result button keep adding to the current slice, so a section
                // reaches back to just after the previous result-button row.
                if (!isResultTool)
                {
                    continue;
                }
                // Example: rows A, B(button), C, D(button) with resultNumber 1. At B the count
                // becomes 0, which does not match, so the slice is dropped. C and D are then kept,
                // the count at D becomes 1, and the slice [C, D without its button] is used.
                if (resultCount == resultNumber)
                {
                    // Setting i to Rows.Count ends the for loop and keeps the current slice.
                    i = Rows.Count;
                    continue;
                }
                // A result row that is not the wanted one closes a section that belongs to another
                // result, so the rows gathered so far are thrown away.
                rowItems = new List<RowItem>();
            }

            // If the loop ends with no matching button, rowItems still holds whatever rows came
            // after the last result-button row.
            if (rowItems.Count <= 0)
            {
                return null;
            }
            foreach (var rowItem in rowItems)
            {
                foreach (var custom in rowItem.Columns)
                {
                    var parameters = GetParameters(custom);
                    // Item1 of GetParameters can be null, so an empty list is passed in its place.
                    // The same list feeds both AddParameterRange and AddParameters.
                    parameter.AddParameterRange(parameters.Item1 ?? new List<ActionParameter>());

                    var para = parameter.AddParameters(parameters.Item1 ?? new List<ActionParameter>());
                    // Whatever AddParameters returns is kept apart in countParameter, which is
                    // only used when the main list ends up empty.
                    if (para?.Count > 0)
                    {
                        countParameter.AddRange(para);
                    }
                }
            }
            // Count parameters built from the same slice are added to the main list.
            var countParameters = GetCountParameters(rowItems);
            if (countParameters?.Count > 0)
            {
                parameter.AddRange(countParameters);
            }
            // The main list wins whenever it has any entry. Otherwise the separately kept list is
            // returned, and null is returned when both are empty.
            if (parameter.Count > 0)
            {
                return parameter;
            }
            return countParameter.Count > 0 ? countParameter : null;
        }

        /// <summary>
        /// Builds the parameter list for one selected group of rows, such as a group from
        /// GetSelectedRows. Unlike the index-based overload, it returns an empty list rather than
        /// null for null or empty input.
        /// </summary>
        private List<ActionParameter> GetActionResult(List<RowItem> rows)
        {
            var parameters = new List<ActionParameter>();
            if (!(rows?.Count > 0))
            {
                return parameters;
            }
            foreach (var row in rows)
            {
                if (!(row.Columns?.Count > 0))
                {
                    continue;
                }
                foreach (var custom in row.Columns)
                {
                    var parameter = GetParameters(custom);
                    // The result of AddParameterRange is assigned back, so the working list is
                    // whatever that extension returns.
                    parameters = parameters.AddParameterRange(parameter.Item1 ?? new List<ActionParameter>());
                }
            }
            // System data is merged in after the tool parameters and before the count parameters.
            // GetCountParameters is evaluated twice, once for the test and once for the add.
            parameters = GetSystemData(parameters);
            if (GetCountParameters(rows)?.Count > 0)
            {
                parameters.AddRange(GetCountParameters(rows));
            }
            return parameters;
        }

        /// <summary>
        /// Finds the list panel tool by name and splits the rows of all its list pages into groups,
        /// one per list entry. Each group ends at a separator row. Returns an empty list when the
        /// panel or its pages are missing.
        /// </summary>
        private List<List<RowItem>> GetSelectedRows(string listPanel)
        {
            var parameter = new List<List<RowItem>>();

            var toolPanel = GetToolFromRows(listPanel, ToolType.ResultSelect);
            if (toolPanel == null)
            {
                return parameter;
            }

            if (!(toolPanel.CustomListPanel?.ListPages?.Count > 0))
            {
                return parameter;
            }
            var rows = new List<RowItem>();
            // Carried across rows and pages: it holds the checked state of the entry's
            // multi-option row until the next separator closes that entry.
            var check = false;
            var pages = toolPanel.CustomListPanel.ListPages;
            if (pages?.Count > 0)
            {
                foreach (var page in pages)
                {
                    if (!(page.CustomPageViewModel?.Rows?.Count > 0))
                    {
                        continue;
                    }
                    foreach (var row in page.CustomPageViewModel.Rows)
                    {
                        if (!(row?.Columns?.Count > 0))
                        {
                            continue;
                        }
                        // In multi-select mode only entries whose multi-option checkbox was ticked
                        // are returned. The multi-option row itself is never added to a group.
                        if (toolPanel.CustomToolItem != null && toolPanel.CustomToolItem.ChooseMultipleRows)
                        {
                            if (row.IsMultiOption)
                            {
                                // Reads the boolean value of the first column of the multi-option
                                // row as the selection mark for the current entry.
                                check = row.Columns[0].CustomToolItem.ToolBooleanValue;
                            }
                            else if (row.IsListSeperator)
                            {
                                // A separator closes the current entry. The group is kept only
                                // when it was marked, and both the group and the mark are reset
                                // for the next entry.
                                if (check)
                                {
                                    parameter.Add(rows);
                                }
                                rows = new List<RowItem>();
                                check = false;
                            }
                            else
                            {
                                rows.Add(row);
                            }
                        }
                        else
                        {
                            // In single-select mode every group closed by a separator is returned,
                            // marked or not. Rows after the last separator are never added, in
                            // either mode.
                            if (row.IsListSeperator)
                            {
                                parameter.Add(rows);
                                rows = new List<RowItem>();
                                check = false;
                            }
                            else
                            {
                                rows.Add(row);
                            }
                        }
                    }
                }
            }

            return parameter;
        }
        #endregion

        #region Tools
        /// <summary>
        /// Sets ToolValue on every top-level tool whose ToolId matches. Child elements are searched
        /// one level deep, and only for container tools that do not match themselves. Does nothing
        /// when Rows is null.
        /// </summary>
        private void SetToolValue(string toolName, string toolValue)
        {
            if (Rows == null)
            {
                return;
            }
            foreach (var row in Rows)
            {
                if (row.Columns == null)
                {
                    continue;
                }
                foreach (var custom in row.Columns)
                {
                    if (custom.CustomToolItem?.ToolId == toolName)
                    {
                        custom.CustomToolItem.ToolValue = toolValue;
                    }
                    else if (custom.CustomToolItem?.ChildElements?.Count > 0)
                    {
                        foreach (var childElement in custom.CustomToolItem?.ChildElements)
                        {
                            foreach (var item in childElement.Columns)
                            {
                                if (item.CustomToolItem?.ToolId == toolName)
                                {
                                    item.CustomToolItem.ToolValue = toolValue;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes either visibility (ActionType.Hide) or enabled state (any other action type) for
        /// every top-level tool with the given id. Child elements are not searched.
        /// </summary>
        private void SetToolAccessbility(string toolName, bool isAccessible = true, ActionType actionType = ActionType.Access)
        {
            if (Rows == null)
            {
                return;
            }
            foreach (var row in Rows)
            {
                if (row.Columns != null)
                {
                    foreach (var custom in row.Columns)
                    {
                        if (custom.CustomToolItem?.ToolId != toolName)
                        {
                            continue;
                        }
                        if (actionType == ActionType.Hide)
                        {
                            custom.CustomToolItem.ToolVisibility = isAccessible;
                        }
                        else
                        {
                            custom.CustomToolItem.IsEnable = isAccessible;
                        }
                    }
                }
                // Row visibility is recomputed from IsRowVisible for every row, including rows
                // with no matching tool, so a hidden tool can hide or show its whole row.
                row.IsVisible = row.IsRowVisible;
            }
        }

        /// <summary>
        /// Runs in two passes. The first pass clears focus on every tool on the page, and the
        /// second sets focus on every tool with the given id, so at most that id holds focus
        /// afterwards.
        /// </summary>
        public void SetToolFocus(string toolName)
        {
            if (Rows == null)
            {
                return;
            }
            foreach (var row in Rows)
            {
                if (row.Columns != null)
                {
                    foreach (var custom in row.Columns)
                    {
                        custom.CustomToolItem.IsFocus = false;
                    }
                }
            }
            foreach (var row in Rows)
            {
                if (row.Columns != null)
                {
                    foreach (var custom in row.Columns)
                    {
                        if (custom.CustomToolItem?.ToolId != toolName)
                        {
                            continue;
                        }
                        custom.CustomToolItem.IsFocus = true;
                    }
                }
            }
        }

        /// <summary>
        /// Applies or removes a conditional format (isMatch) on the tool named in toolFormat. It
        /// recurses through container tools, so nested children at any depth are reached. Returns
        /// early on null rows or when the format names no tool.
        /// </summary>
        private void SetToolFormats(ToolFormat toolFormat, List<RowItem> rows, bool isMatch)
        {
            if (rows == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(toolFormat?.ToolName))
            {
                return;
            }
            foreach (var row in rows)
            {
                if (row.Columns == null)
                {
                    continue;
                }
                foreach (var custom in row.Columns)
                {
                    if (custom?.CustomToolItem?.HasChildElements == true)
                    {
                        // A container whose own id matches gets the format itself, and its
                        // children are not visited. Otherwise the search continues into its
                        // ChildElements.
                        if (custom.CustomToolItem.ToolId.Equals(toolFormat.ToolName))
                        {
                            custom.CustomToolItem?.ChangeFormats(toolFormat, isMatch);
                        }
                        else
                        {
                            SetToolFormats(toolFormat, custom.CustomToolItem?.ChildElements, isMatch);
                        }
                    }
                    else
                    {
                        // Leaf tools are matched through IsSameToolId, which also receives whether
                        // the column is an inner child, rather than through plain string equality.
                        // Tools with no id are skipped.
                        if (string.IsNullOrEmpty(custom?.CustomToolItem?.ToolId) ||
                            !custom.CustomToolItem.IsSameToolId(toolFormat.ToolName, custom.IsAnInnerChild))
                        {
                            continue;
                        }

                        custom.CustomToolItem?.ChangeFormats(toolFormat, isMatch);
                    }
                }
                // Visibility is refreshed per row, because a format may change whether the row's
                // tools show.
                row.IsVisible = row.IsRowVisible;
            }
        }

        /// <summary>
        /// Replaces the image source on every top-level tool with the given id. Child elements are
        /// not searched.
        /// </summary>
        private void SetToolImage(string toolName, ImageSource imageSource)
        {
            if (Rows == null)
            {
                return;
            }
            foreach (var row in Rows)
            {
                if (row.Columns == null)
                {
                    continue;
                }
                foreach (var custom in row.Columns)
                {
                    if (custom.CustomToolItem?.ToolId == toolName)
                    {
                        custom.CustomToolItem.ImageName = imageSource;
                    }
                }
            }
        }

        /// <summary>
        /// Fills {name} placeholders in text with the current values of the tools of those names.
        /// For example, "Total {Qty}" with a tool Qty holding 3 becomes "Total 3". Placeholders
        /// with no matching tool are left as they are, and null or empty text is returned
        /// unchanged.
        /// </summary>
        private string GetEmailContent(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            var placeHolders = QuickAccess.GetTextBindVariables(text);
            foreach (var placeHolder in placeHolders)
            {
                var tool = GetToolFromRows(placeHolder, ToolType.ResultSelect);
                if (tool == null)
                {
                    continue;
                }
                var value = tool.CustomToolItem?.ToolValue ?? string.Empty;
                // Location tools supply their GPS position string in place of ToolValue.
                if (tool.Type == ToolType.Location)
                {
                    value = tool.CustomToolItem?.GpsToolSet.GpsPosition;
                }
                var toolName = "{" + placeHolder + "}";
                text = text.Replace(toolName, value);
            }
            return text;
        }

        /// <summary>
        /// Returns the addresses picked in an Email tool, joined by ", ". Returns an empty string
        /// for any other tool type, for null, or when nothing was picked.
        /// </summary>
        public string CopyMailTo(CustomTool tool)
        {
            return tool?.Type != ToolType.Email || tool.CustomToolItem?.SelectedEmails == null
                ? string.Empty
                : string.Join(", ", tool.CustomToolItem?.SelectedEmails);
        }

        /// <summary>
        /// Builds and sends an email from a SendMail tool. The recipients, subject, attachment pane
        /// and body are separate tools named in its properties and looked up by name. Any exception
        /// is logged and shown in an error dialog.
        /// </summary>
        public void SendEmail(string toolName)
        {
            var tool = GetToolFromRows(toolName, ToolType.ResultSelect);
            var displayText = string.Empty;
            try
            {
                if (tool != null && tool.Type == ToolType.SendMail)
                {
                    var properties = (WelralinSendMailTool)tool.ToolProperties;
                    var mailTo = GetToolFromRows(properties.MailSentTo, ToolType.ResultSelect);
                    var mailSubject = GetToolFromRows(properties.MailSubject, ToolType.ResultSelect);
                    var attachmentPane = GetToolFromRows(properties.AttachmentPane, ToolType.ResultSelect);
                    var mailBodyText = GetToolFromRows(properties.MailDesc, ToolType.ResultSelect);
                    // Recipients start from the To tool's typed value. Addresses picked in that
                    // tool are appended further down.
                    var recipients = mailTo != null ? mailTo.CustomToolItem?.ToolValue : string.Empty;
                    var subject = mailSubject != null ? mailSubject.CustomToolItem?.ToolValue : string.Empty;

                    var paths = new List<string>();
                    displayText = properties.DisplayText;
                    if (attachmentPane != null)
                    {
                        if (attachmentPane.CustomToolItem?.SelectedAttachments == null)
                        {
                            if (attachmentPane.AttachmentTool?.Count > 0)
                            {
                                foreach (var tool1 in attachmentPane.AttachmentTool)
                                {
                                    if (tool1.Attachment == null)
                                    {
                                        continue;
                                    }
                                    var attachment = tool1.Attachment;
                                    // Each download runs on a worker thread and is waited on
                                    // synchronously, so attachments are fetched one after another
                                    // and the call blocks until each finishes. A failure surfaces
                                    // as an exception caught below.
                                    var downloadPath = Task.Run(() => DownloadDocument(attachment, false));
                                    downloadPath.Wait();
                                    // Empty paths from a failed or skipped download are left out
                                    // of the attachment list.
                                    if (!string.IsNullOrEmpty(downloadPath.Result))
                                    {
                                        paths.Add(downloadPath.Result);
                                    }
                                }
                            }
                        }
                        // This will only be checked, if the attachmentTool is empty
                        if (attachmentPane.CustomToolItem?.SelectedAttachments != null)
                        {
                            foreach (var attachment in attachmentPane.CustomToolItem?.SelectedAttachments)
                            {
                                // Selected attachments are written out through SaveAttachment
                                // instead of being downloaded, and only non-empty paths are kept.
                                var downloadPath = SaveAttachment(attachment);
                                if (!string.IsNullOrEmpty(downloadPath))
                                {
                                    paths.Add(downloadPath);
                                }
                            }
                        }
                    }
                    var to = CopyMailTo(mailTo);
                    if (!string.IsNullOrEmpty(to))
                    {
                        // Example: typed value "a@x" with picked addresses "b@x, c@x" gives "a@x,
                        // b@x, c@x". With no typed value, only the picked list is used.
                        recipients = !string.IsNullOrEmpty(recipients) ? recipients + ", " + to : to;
                    }
                    var body = string.Empty;
                    if (mailBodyText != null)
                    {
                        body = mailBodyText.CustomToolItem?.ToolValue;
                        body = GetMailBody(body);
                        var contentLabel = mailBodyText.CustomToolItem?.OriginalText;
                        if (!string.IsNullOrEmpty(contentLabel))
                        {
                            // The label text is removed from the body value. The label, with its
                            // placeholders filled in, is then put back at the top on its own line,
                            // so the label reaches the mail with current tool values.
                            body = body.Replace(contentLabel, string.Empty);
                            contentLabel = GetEmailContent(contentLabel);
                            if (!string.IsNullOrEmpty(contentLabel))
                            {
                                body = contentLabel + Environment.NewLine + body;
                            }
                        }
                    }
                    DeviceService.Instance.SendEmailNew(recipients, subject, body, paths);
                }
                // Logged for any tool found by the name, including tools that are not SendMail and
                // so send nothing.
                CrashesService.TrackInfo(null, null, AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName,
                    displayText, tool?.Type.ToString());
            }
            catch (Exception e)
            {
                CrashesService.TrackInfo(e, null, AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName,
                    displayText, tool?.Type.ToString(), true);
                CommonOperations.ShowErrorDialog(Page, e.Message, Resources.Error);
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// Runs the back-end action of a list button. When a parameter list is passed, it becomes
        /// AppBase.Parameters and system data is added before the action runs.
        /// </summary>
        public async Task ListCommand(string buttonName, bool listItem = false, List<ActionParameter> parameters = null)
        {
            var tool = GetToolFromRows(buttonName, ToolType.ResultSelect);
            string displayText = string.Empty;
            if (tool?.Type == ToolType.ListButton)
            {
                // Display text is read only for ListButton tools and is used for logging.
                var properties = (WelralinListButtonTool)tool.ToolProperties;
                displayText = properties.DisplayText;
            }
            try
            {
                if (parameters != null)
                {
                    AppBase.Parameters = new List<ActionParameter>();
                    AppBase.Parameters = parameters;
                    SystemData();
                }
                if (tool != null)
                {
                    // The properties are cast to the list-button type for any tool found. Another
                    // tool type raises an exception here, which ends in the catch block and the
                    // error dialog.
                    var properties = (WelralinListButtonTool)tool.ToolProperties;
                    // List actions always run with result number 0 and isActionButton false.
                    await ActionCommand(tool, properties.BackEndLogic, listItem, 0, false, properties.DbOption);
                }
                CrashesService.TrackInfo(null, null, AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName,
                    displayText, tool?.Type.ToString());
            }
            catch (Exception e)
            {
                CrashesService.TrackInfo(e, null, AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName,
                    displayText, tool?.Type.ToString(), true);
                CommonOperations.ShowErrorDialog(Page, e.Message, Resources.Error);
            }
        }

        /// <summary>
        /// Runs the back-end action behind a button-like tool. The tool found by buttonName decides
        /// which logic, database option and save-alert flag are passed to ActionCommand. The tool
        /// must be found, since its Type is read with no null check.
        /// </summary>
        public async Task ButtonCommand(string buttonName, string nextPage, bool listItem = false, int resultNumber = 0,
            List<ActionParameter> parameters = null, bool isActionButton = false)
        {
            string displayText = string.Empty;
            var tool = GetToolFromRows(buttonName, ToolType.ResultSelect);
            try
            {
                // Passing any parameters list replaces AppBase.Parameters and adds system data
                // before the action runs.
                if (parameters != null)
                {
                    AppBase.Parameters = new List<ActionParameter>();
                    AppBase.Parameters = parameters;
                    SystemData();
                }

                string backEndLogic = null;
                short dbOption = 0;
                var isSaveAlert = false;
                // Tool types not listed leave backEndLogic null and dbOption 0, and ActionCommand
                // still runs with those values.
                switch (tool.Type)
                {
                    case ToolType.Button:
                    case ToolType.WelralinButtonTool:
                    case ToolType.ActionButton:
                    case ToolType.NavigationButton:
                        var properties = (WelralinButtonTool)tool.ToolProperties;
                        backEndLogic = properties.BackEndLogic;
                        dbOption = properties.DbOption;
                        // Only the plain button types and image buttons ask ActionCommand for a
                        // save alert.
                        isSaveAlert = true;
                        displayText = properties.DisplayText;
                        break;

                    case ToolType.PdfGeneration:
                        var pdfProperties = (WelralinPdfButtonTool)tool.ToolProperties;
                        // PDF generation runs the logic set for after the document is made, and
                        // logs an empty display text.
                        backEndLogic = pdfProperties.BackEndLogicAfter;
                        dbOption = pdfProperties.DbOptionAfter;
                        break;
                    #region ScannerButton
                    case ToolType.ImageButton:
                        var imageProperties = (WelralinImageButtonTool)tool.ToolProperties;
                        displayText = imageProperties.DisplayText;
                        backEndLogic = imageProperties.BackEndLogic;
                        dbOption = imageProperties.DbOption;
                        isSaveAlert = true;
                        break;
                    
                    case ToolType.WelralinScannerButton:
                        var welralinScannerProperties = (WelralinScannerTool)tool.ToolProperties;
                        // A scanner button with ActionStatus off returns at once, so ActionCommand
                        // is not called and nothing is logged.
                        if (welralinScannerProperties.ActionStatus)
                        {
                            backEndLogic = welralinScannerProperties.BackEndLogic;
                            dbOption = welralinScannerProperties.DbOption;
                        }
                        else
                            return;
                        break;
                        #endregion
                }
                await ActionCommand(tool, backEndLogic, listItem, resultNumber, isActionButton, dbOption, isSaveAlert);
                CrashesService.TrackInfo(null, null, AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName,
                    displayText, tool.Type.ToString());
            }
            catch (Exception e)
            {
                CrashesService.TrackInfo(e, null, AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName,
                    displayText, tool.Type.ToString(), true);
                CommonOperations.ShowErrorDialog(Page, e.Message, Resources.Error);
            }
        }

        /// <summary>
        /// Runs the yes/no tool's action only when it points to another page and the chosen value
        /// equals ActionStatus. SetAnsweredCount runs in every case, after any awaited action.
        /// </summary>
        public async void YesNoButtonCommand(CustomTool tool, WelralinYesNoOptionTool properties, bool toolValue, bool listItem = false, int resultNumber = 0)
        {
            if (!string.IsNullOrEmpty(properties.ActionPage) && properties.ActionPage != @"Same Page" && toolValue == properties.ActionStatus)
            {
                var check = true;
                // With ListMatch, the action waits until every yes/no tool on the page with the
                // same ToolId holds the ActionStatus answer. One mismatching copy is enough to
                // block it.
                if (properties.ListMatch)
                {
                    check = Rows.Where(c => c.Columns != null && c.Columns.Any(a =>
                        a.CustomToolItem != null &&
                        a.CustomToolItem?.ToolId == tool.CustomToolItem?.ToolId &&
                        a.CustomToolItem?.SelectedYesNo != properties.ActionStatus)).ToList().Count <= 0;
                }
                if (check)
                {
                    await ActionCommand(tool, properties.BackEndLogic, listItem, resultNumber, false, properties.DbOption);
                }
            }
            SetAnsweredCount(listItem, resultNumber);
        }

        /// <summary>
        /// Works like the yes/no handler. The ListMatch check also compares SelectedYesNo of every
        /// checkbox copy with the same ToolId against ActionStatus.
        /// </summary>
        public async void CheckBoxButtonCommand(CustomTool tool, WelralinCheckBoxTool properties, bool toolValue, bool listItem = false, int resultNumber = 0)
        {
            if (!string.IsNullOrEmpty(properties.ActionPage) && properties.ActionPage != @"Same Page" && toolValue == properties.ActionStatus)
            {
                var check = true;
                if (properties.ListMatch)
                {
                    check = Rows.Where(c => c.Columns != null && c.Columns.Any(a =>
                        a.CustomToolItem != null &&
                        a.CustomToolItem?.ToolId == tool.CustomToolItem?.ToolId &&
                        a.CustomToolItem?.SelectedYesNo != properties.ActionStatus)).ToList().Count <= 0;
                }
                if (check)
                {
                    await ActionCommand(tool, properties.BackEndLogic, listItem, resultNumber, false, properties.DbOption);
                }
            }
            SetAnsweredCount(listItem, resultNumber);
        }

        /// <summary>
        /// Runs the switch tool's action when it points to another page and the switch position
        /// matches ActionStatus. SetAnsweredCount runs whether or not the action runs.
        /// </summary>
        public async void SwitchButtonCommand(CustomTool tool, WelralinSwitchTool properties, SwitchValueType toolValue, bool listItem = false, int resultNumber = 0)
        {
            // ActionStatus is matched case-insensitively. "Positive" maps to Positive, while both
            // "False" and "Negative" map to Negative. Any other text keeps Neutral. The result is
            // passed to ToCustomEnum along with the status string.
            SwitchValueType statusBool = SwitchValueType.Neutral;
            if (properties.ActionStatus.ToLower() == SwitchValueType.Positive.ToString().ToLower())
            {
                statusBool = SwitchValueType.Positive;
            }
            if (properties.ActionStatus.ToLower() == SwitchValueType.False.ToString().ToLower())
            {
                statusBool = SwitchValueType.Negative;
            }
            if (properties.ActionStatus.ToLower() == SwitchValueType.Negative.ToString().ToLower())
            {
                statusBool = SwitchValueType.Negative;
            }
            if (!string.IsNullOrEmpty(properties.ActionPage) && properties.ActionPage != @"Same Page" && Telbera.MobileAction.Code.QuickAccess.IsSwitchMatch(toolValue, properties.ActionStatus.ToCustomEnum<SwitchValueType>(statusBool)))
            {
                var check = true;
                // With ListMatch, the action runs only when every switch on the page with this
                // ToolId is in the wanted position.
                if (properties.ListMatch)
                {
                    check = Rows.Where(c => c.Columns != null && c.Columns.Any(a =>
                        a.CustomToolItem != null &&
                        a.CustomToolItem?.ToolId == tool.CustomToolItem?.ToolId &&
                        a.CustomToolItem?.SwitchValue != properties.ActionStatus.ToCustomEnum<SwitchValueType>(statusBool))).ToList().Count <= 0;
                }
                if (check)
                {
                    await ActionCommand(tool, properties.BackEndLogic, listItem, resultNumber, false, properties.DbOption);
                }
            }
            SetAnsweredCount(listItem, resultNumber);
        }

        /// <summary>
        /// Calls the two-argument SetAnsweredCount with listItem true for each result index below
        /// resultNumber. For example, 3 updates results 0, 1 and 2, while 0 or a negative value
        /// updates none.
        /// </summary>
        private void SetAnsweredCount(int resultNumber)
        {
            for (var i = 0; i < resultNumber; i++)
            {
                SetAnsweredCount(true, i);
            }
        }

        #endregion
    }
}
