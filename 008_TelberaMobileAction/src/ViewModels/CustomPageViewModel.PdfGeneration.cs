/*
 * Handles a combobox selection and the generation of a merged PDF for a custom page.
 * ComboboxTrigger copies the binding values of the chosen picker item into the page and then runs
 * the tool's action. GeneratePdfDocument collects PDF field and condition parameters and asks the
 * cloud client for a merged document. When that succeeds it builds an attachment, checks it in
 * unless previewing, binds any returned value, saves and opens the file, and runs the tool's
 * button command. The GetActionRequest overload wraps the four-argument version and folds in the
 * parameters of the first action result.
 */
using Acr.UserDialogs;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        #region Execute Actions
        /// <summary>
        /// Binds the values of the selected combobox item and runs the tool action
        /// </summary>
        /// <param name="tool"></param>
        public async void ComboboxTrigger(CustomTool tool)
        {
            // Other tool property types make this method do nothing.
            if (tool.ToolProperties is WelralinComboBoxTool comboBoxTool)
            {
                // Finds the picker item whose Value equals ToolValue (null counts as empty) and
                // takes its Key. It then takes the first binding item whose BindingText matches
                // that key, ignoring case, and passes that item's BindingValues on. For example,
                // ToolValue "B" with picker item Key "k2", Value "B" selects the binding item with
                // BindingText "K2".
                this.SetPickerBindingValue(comboBoxTool.SearchResultBindingTools, tool.CustomToolItem?.PickerBindingItems?.Safe().FirstOrDefault(e => e.BindingText.Equals((tool.CustomToolItem.PickerItems.Where(i => i.Value == (tool.CustomToolItem?.ToolValue ?? string.Empty))).Select(i => i.Key).FirstOrDefault(), StringComparison.OrdinalIgnoreCase))?.BindingValues);
                // The action runs after binding, so it sees the values just set.
                await this.ActionCommand(tool, null);
            }
        }
        /// <summary>
        /// Generates the merged pdf document, checks it in and opens it
        /// </summary>
        /// <param name="toolProperty"></param>
        /// <returns></returns>
        public async Task GeneratePdfDocument(WelralinPdfButtonTool toolProperty)
        {
            string infoTitle = string.Empty;
            string infoText = string.Empty;
            // Demo mode makes no cloud call and returns before IsLoading is touched.
            if (Application.Instance.IsDemo)
            {
                if (!toolProperty.Preview)
                {
                    await this.Page.DisplayAlert(Application.Instance.Title, Resources.DocumentCheckin + Environment.NewLine + " (DocNo #D00400)", Resources.OK);
                }
                else
                {
                    CustomPageViewModel.ViewDemoPdf();
                }
                return;
            }
            // Fallback name, used when the response has no file name and in the failure toast.
            var fileName = "completed.pdf";
            try
            {
                this.IsLoading = true;
                var pdfRequest = new PdfRequest();
                // A null result skips all generation without a message, though the info tracking
                // below still runs.
                var pdfParameters = await this.GetPdfFields(toolProperty, true);
                if (pdfParameters != null)
                {
                    pdfParameters = QuickAccess.MergePdfFields(this.AppBase.PdfFields, pdfParameters);
                    // Ensures PdfFields is non-null before its count is checked and its entries
                    // are appended.
                    this.AppBase.PdfFields = this.AppBase.PdfFields ?? new List<PdfParameter>();
                    if (this.AppBase.PdfFields?.Count > 0)
                    {
                        pdfParameters.AddRange(this.AppBase.PdfFields);
                    }
                    // Fetched separately from ConditionParameters, so parameters added to this
                    // request later do not alter the condition request.
                    var mergeInputValues = await this.GetActionRequest(0, false, 0, false);
                    pdfRequest.SqlStatement = toolProperty.BackEndLogic;
                    // Fixed column names passed to the back end for the file data, file name,
                    // class and format.
                    pdfRequest.FileDataField = "BINARY";
                    pdfRequest.FileNameField = "FILENAME";
                    pdfRequest.LibraryClass = "DocClass";
                    pdfRequest.LibraryFormat = "DocFormat";
                    pdfRequest.FieldParameters = pdfParameters;
                    pdfRequest.ConditionParameters = await this.GetActionRequest(0, false, 0, false);
                    // If no request is built, a fallback is used that carries only the media names
                    // of the current rows.
                    pdfRequest.ConditionParameters = pdfRequest.ConditionParameters ?? new ActionRequest { MediaFields = QuickAccess.GetMediaNames(this.Rows) };
                    mergeInputValues = mergeInputValues ?? new ActionRequest { MediaFields = QuickAccess.GetMediaNames(this.Rows) };
                    mergeInputValues.Parameters = mergeInputValues.Parameters ?? new List<ActionParameter>();
                    var cloudResponse = await CloudClient.Instance.GetMergedPdfDocument(pdfRequest, true, false);
                    // Needs both success and non-blank base64 data. Any other response goes to the
                    // error dialog below.
                    if (cloudResponse != null && cloudResponse.IsSuccess && !string.IsNullOrWhiteSpace(cloudResponse.FileData))
                    {
                        // If the service mode check fails, nothing further happens for this
                        // response.
                        if (QuickAccess.NoCloudError(this.Page, cloudResponse.ServiceModeStatus, false))
                        {
                            if (string.IsNullOrEmpty(cloudResponse.FileName))
                            {
                                cloudResponse.FileName = fileName;
                            }
                            fileName = cloudResponse.FileName;
                            cloudResponse.FilePath = CommonOperations.GetLocalTargetPath(cloudResponse.FileName);
                            var keyRef = CustomPageViewModel.GetKeyRef(mergeInputValues.Parameters, new List<ActionParameter>(), toolProperty.FileObj);
                            // A non-empty class or format set on the tool overrides the one from
                            // the response, which falls back to empty. LuName fills both LuName
                            // and GroupId.
                            var attachment = new FileAttachment { FileName = cloudResponse.FileName, FileTitle = toolProperty.CustomDocTitle, FileData = Convert.FromBase64String(cloudResponse.FileData), FileClass = string.IsNullOrEmpty(toolProperty.PdfAttachmentClass) ? cloudResponse.LibraryClass ?? string.Empty : toolProperty.PdfAttachmentClass, FileFormat = string.IsNullOrEmpty(toolProperty.PdfAttachmentFormat) ? cloudResponse.LibraryFormat ?? string.Empty : toolProperty.PdfAttachmentFormat, LuName = !string.IsNullOrWhiteSpace(toolProperty.LuName) ? toolProperty.LuName : string.Empty, KeyRef = keyRef, GroupId = !string.IsNullOrWhiteSpace(toolProperty.LuName) ? toolProperty.LuName : string.Empty };
                            // Set when check-in fails, so the tool is made accessible again below.
                            bool assert = false;
                            if (!toolProperty.Preview)
                            {
                                // "Error" means the check-in failed. An empty result leaves
                                // nothing to bind. Any other value is bound under the tool's
                                // BindingName.
                                var checkInResults = await this.CheckInEvaluationPdf(attachment, mergeInputValues.Parameters);
                                if (!checkInResults.Equals("Error"))
                                {
                                    if (!string.IsNullOrEmpty(checkInResults))
                                    {
                                        var bindingParameters = new List<ActionParameter>();
                                        var inputValue = new List<ActionParameter> { new ActionParameter { FieldName = toolProperty.BindingName, FieldValue = checkInResults } };
                                        // With ClearPageVariables only the new value is bound.
                                        // Otherwise it is added to the merge input parameters.
                                        if (toolProperty.ClearPageVariables)
                                        {
                                            bindingParameters = inputValue;
                                        }
                                        else
                                        {
                                            bindingParameters = mergeInputValues?.Parameters?.AddParameterRange(inputValue);
                                        }
                                        this.BindValues(bindingParameters);
                                    }
                                }
                                else
                                {
                                    assert = true;
                                }
                            }
                            // The last argument is true only when the run checks the file in and
                            // the tool does not show the PDF automatically.
                            CustomPageViewModel.SaveFileAsAndOpen(new Attachment(cloudResponse.FileName, Convert.FromBase64String(cloudResponse.FileData)), cloudResponse.FileName, toolProperty.Preview == false && toolProperty.ShowPdfAutomatically == false);
                            // A preview run or a failed check-in re-enables the tool.
                            if (toolProperty.Preview || assert)
                            {
                                this.SetToolAccessbility(toolProperty.ToolName, true);
                            }
                            // Runs after saving, whether or not the check-in succeeded.
                            await this.ButtonCommand(toolProperty.ToolName, toolProperty.ActionPage);
                        }
                    }
                    else
                    {
                        // Uses the cloud error text when there is one, otherwise the generic
                        // attachment error.
                        var errorMessage = (!string.IsNullOrEmpty(cloudResponse?.ErrorMessage)) ? cloudResponse.ErrorMessage : string.Format(Resources.AttachmentError, string.Empty);
                        CommonOperations.ShowErrorDialog(this.Page, errorMessage, Resources.CloudError);
                    }
                }
                // infoTitle and infoText are still empty here. The last argument is false on this
                // normal path and true in the catch block.
                Telbera.Common.Code.CrashesService.TrackInfo(null, Telbera.MobileAction.Code.CloudClient.Instance.ConnectionInfo.ToDictionary(), this.AppBase.AppItem.AddoAppName, this.AppBase.PageItem.AddoPageName, infoTitle, infoText, false);
            }
            catch (Exception ex)
            {
                Telbera.Common.Code.CrashesService.TrackInfo(ex, Telbera.MobileAction.Code.CloudClient.Instance.ConnectionInfo.ToDictionary(), this.AppBase.AppItem.AddoAppName, this.AppBase.PageItem.AddoPageName, infoTitle, infoText, true);
                // Names the response file name if it was reached before the failure, otherwise
                // "completed.pdf".
                var message = string.Format(Resources.OpeningAttachmentFailed, fileName);
                UserDialogs.Instance.Toast(message);
            }
            // Runs after both the normal and the exception path, so the loading state is always
            // cleared once generation starts.
            this.IsLoading = false;
        }
        /// <summary>
        /// GetActionRequest method
        /// </summary>
        /// <param name="dbOption"></param>
        /// <param name="listItem"></param>
        /// <param name="resultNumber"></param>
        /// <param name="isValidateRequired"></param>
        /// <returns></returns>
        public async Task<ActionRequest> GetActionRequest(short dbOption, bool listItem, int resultNumber, bool isValidateRequired, List<ActionReturnResult> results, string backendCode = "")
        {
            // The request is built first with the four-argument overload, then extended with
            // result parameters.
            var stringResponse = await this.GetActionRequest(dbOption, listItem, resultNumber, isValidateRequired);
            if (results != null)
            {
                // Only the first result's parameters take part, both in this merge and in the
                // append below.
                CustomPageViewModel.MergeActionParameters(results?.FirstOrDefault()?.ActionParameters, stringResponse?.Parameters);
                // Nothing is appended when the result list is empty or no request was built.
                if (results.Count > 0 && stringResponse != null)
                {
                    stringResponse?.Parameters?.AddRange(results?.First()?.ActionParameters ?? new List<ActionParameter>());
                }
            }
            // The action code defaults to empty when no backend code is given.
            stringResponse.ActionCode = backendCode;
            return stringResponse;
        }
        #endregion
    }
}
