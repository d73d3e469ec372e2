using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using System.Linq;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Controls;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Xamarin.Forms;
using Telbera.MobileAction.Services;
using System.Security.Cryptography;
using System;
using System.Runtime.ExceptionServices;
using Xamarin.Essentials;
using Telbera.MobileAction.Extensions;
using System.Runtime;
using CloudClient = Telbera.MobileAction.Code.CloudClient;
using Telbera.Common.Code;


#if __IOS__
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
#endif

namespace Telbera.MobileAction.ViewModels
{
    /// <summary>
    /// auto generated page's logic
    /// </summary>
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        private static string GetKeyRef(List<ActionParameter> toolParameters, List<ActionParameter> returnParameters, string keyRef)
        {
            if (!string.IsNullOrEmpty(keyRef))
            {
                var keyRefs = keyRef.Split(';');
                if (keyRefs.Length > 0)
                {
                    string newKeyRef = string.Empty;
                    foreach (var item in keyRefs)
                    {
                        var returnParameter = returnParameters?.FirstOrDefault(e => e.FieldName.ToLower() == item.ToLower())?.FieldValue;
                        if (string.IsNullOrEmpty(returnParameter))
                        {
                            string decalre = item.ToLower() + "_";
                            returnParameter = returnParameters?.FirstOrDefault(e => e.FieldName.ToLower() == decalre)?.FieldValue;
                        }
                        returnParameter = returnParameter ?? string.Empty;
                        if (string.IsNullOrEmpty(returnParameter))
                        {
                            returnParameter = toolParameters?.FirstOrDefault(e => e.FieldName.ToLower() == item.ToLower())?.FieldValue;
                        }

                        if (!string.IsNullOrEmpty(returnParameter))
                        {
                            newKeyRef = newKeyRef + item + "=" + returnParameter + "^";
                        }

                    }

                    return newKeyRef;
                }
            }
            return string.Empty;
        }
        private async Task<bool> CheckInNewDocument(WelralinAttachmentTool toolProperty, FileAttachment attachment, string attachmentSupport, string luName, string keyRef, string groupId, List<ActionParameter> toolParameters, List<ActionParameter> returnParameters)
        {
            string messageHeader;
            string message;
            string messageButton;

            toolParameters = toolParameters ?? new List<ActionParameter>();
            returnParameters = returnParameters ?? new List<ActionParameter>();

            if (!string.IsNullOrEmpty(attachment.FileDataString))
            {
                attachment.FileData = System.Convert.FromBase64String(attachment.FileDataString);
            }
            var fileSupports = QuickAccess.GetFileSupport(attachmentSupport);

            if (fileSupports != null)
            {

                if (attachment.IsAnImage)
                {
                    var fileSupport = fileSupports.FirstOrDefault(e => e.FileSource == FileSourceType.Photos);
                    if (fileSupport != null)
                    {
                        attachment.FileClass = fileSupport.ClassName.IsBindableString() ? QuickAccess.GetBindableString(fileSupport.ClassName, toolParameters, returnParameters) : fileSupport.ClassName;
                        attachment.FileFormat = fileSupport.ClassFormat.IsBindableString() ? QuickAccess.GetBindableString(fileSupport.ClassFormat, toolParameters, returnParameters) : fileSupport.ClassFormat;
                    }
                }
                else
                {
                    var fileSupport = fileSupports.FirstOrDefault(e => e.FileSource == FileSourceType.Documents);
                    if (fileSupport != null)
                    {
                        attachment.FileClass = fileSupport.ClassName.IsBindableString() ? QuickAccess.GetBindableString(fileSupport.ClassName, toolParameters, returnParameters) : fileSupport.ClassName;
                        attachment.FileFormat = fileSupport.ClassFormat.IsBindableString() ? QuickAccess.GetBindableString(fileSupport.ClassFormat, toolParameters, returnParameters) : fileSupport.ClassFormat;
                    }
                }

                attachment.FileTitle = QuickAccess.GetBindableString(toolProperty.CustomDocTitle, toolParameters, returnParameters);

                DocumentFileData documentFileData = new DocumentFileData
                {
                    DOC_CLASS = attachment.FileClass,
                    DOC_FORMAT = attachment.FileFormat,
                    DOC_NO = null,
                    DOC_SHEET = null,
                    DOC_REV = null,
                    FILE_EXT_ORIGINAL = attachment.FileExtension,
                    FILE_DATA = System.Convert.ToBase64String(attachment.FileData),
                    ORIGINAL_FILE_NAME = attachment.FileName,
                    LOCAL_PATH = null,
                    TITLE = attachment.FileTitle,
                    DOC_LANGUAGE = null,
                    KEY_REF = string.IsNullOrEmpty(keyRef) ? string.Empty : keyRef,
                    LU_NAME = string.IsNullOrEmpty(luName) ? string.Empty : luName,
                    SET_STATE = "PRELIMINARY",
                    DOC_TYPE = "ORIGINAL",
                    STATUS = string.Empty,
                    GROUP_ID = groupId,
                    SET_GROUP = !string.IsNullOrEmpty(groupId) ? "TRUE" : "FALSE",
                    ErrorMessage = string.Empty
                };

                var result = await CloudClient.Instance.CreateAndCheckInDocument(documentFileData);

                if (result != null)
                {
                    if (QuickAccess.NoCloudError(Page, CloudClient.Instance.ServiceModeStatus, false))
                    {
                        if (string.IsNullOrEmpty(result.ErrorMessage))
                        {
                            if (toolProperty.ShowMessageBox)
                            {
                                messageHeader = Code.Application.Instance.Title;
                                messageButton = Properties.Resources.OK;
                                message = Properties.Resources.AttachmentUpdate;
                                message = string.IsNullOrEmpty(toolProperty.CustomMessage) ? message : QuickAccess.GetAttachmentBindingString(toolProperty.CustomMessage, toolParameters, returnParameters, attachment, luName);
                                message = !string.IsNullOrEmpty(message) ? message : Properties.Resources.AttachmentUpdate;
                                messageHeader = string.IsNullOrEmpty(toolProperty.MessageHeader) ? messageHeader : toolProperty.MessageHeader;
                                messageButton = string.IsNullOrEmpty(toolProperty.MessageButton) ? messageButton : toolProperty.MessageButton;

                                if (toolProperty.FlashAlert)
                                {
                                    UserDialogs.Instance.Toast(message);
                                }
                                else
                                {
                                    Device.BeginInvokeOnMainThread(() =>
                                    {
                                        Page.DisplayAlert(
                                            messageHeader,
                                            message,
                                            messageButton);
                                    });
                                }
                            }
                        }
                        else
                        {
                            CommonOperations.ShowErrorDialog(Page, result.ErrorMessage, Properties.Resources.CloudError);
                        }
                    }
                }
                else
                {
                    CommonOperations.ShowErrorDialog(Page, string.Format(Properties.Resources.AttachmentError, attachment.FileTitle), Properties.Resources.CloudError);
                }
            }

            return true;
        }

        private int GetLineBreaker(int resultNumber, out int listFirstIndex)
        {
            var count = -1;
            listFirstIndex = 0;
            var listLastIndex = 0;
            if (Rows != null)
            {
                for (int i = 0; i < Rows.Count; i++)
                {
                    var hasBreaker = false;
                    foreach (var tool in Rows[i].Columns)
                    {
                        if (tool.Type == ToolType.LinebreakPage)
                        {
                            count++;
                            hasBreaker = true;
                            listFirstIndex = listLastIndex;
                            listLastIndex = i;
                        }
                    }
                    if (hasBreaker && count == resultNumber)
                    {
                        i = Rows.Count;
                    }
                }
            }
            listLastIndex--;
            return listLastIndex;
        }
        private List<RowItem> GetListRows(int rowNumber)
        {
            var listFirstIndex = 0;
            var listLastIndex = GetLineBreaker(rowNumber, out listFirstIndex);
            listLastIndex++;

            if (listLastIndex > listFirstIndex)
            {
                return Rows?.GetRange(listFirstIndex, listLastIndex - listFirstIndex) ?? new List<RowItem>();
            }

            return new List<RowItem>();
        }

        private void ChangeButtonStatus(int resultNumber, List<ActionParameter> parameters)
        {
            var count = -1;
            var listFirstIndex = 0;
            var listLastIndex = 0;
            for (int i = 0; i < Rows.Count; i++)
            {
                var hasBreaker = false;
                foreach (var tool in Rows[i].Columns)
                {
                    if (tool.Type == ToolType.LinebreakPage)
                    {
                        count++;
                        hasBreaker = true;
                        listFirstIndex = listLastIndex;
                        listLastIndex = i;
                    }
                }
                if (hasBreaker && count == resultNumber)
                {
                    i = Rows.Count;
                }
            }
            listLastIndex--;
            if (listLastIndex > listFirstIndex)
            {
                for (int i = listFirstIndex; i <= listLastIndex; i++)
                {
                    foreach (var tool in Rows[i].Columns)
                    {
                        if (tool.Type == ToolType.ActionButton)
                        {
                            var buttonProperty = (WelralinButtonTool)tool.ToolProperties;
                            tool.CustomToolItem.IsEnable = tool.SetEnable(parameters, buttonProperty.ButtonStatus, buttonProperty.ButtonStatusValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gotoes the URL.
        /// </summary>
        /// <returns>The URL.</returns>
        /// <param name="url">URL.</param>
        public async Task GotoUrl(string url)
        {
            var regexp = new System.Text.RegularExpressions.Regex("^(http|https)://.*$");

            if (!regexp.IsMatch(url))
            {
                url = "http://" + url;
            }

            if (QuickAccess.IsValidateUrl(url))
            {
                await Browser.OpenAsync(new Uri(url));
            }
            else
            {
                UserDialogs.Instance.Toast(Properties.Resources.InvalidUrl);
            }
        }
        /// <summary>
        /// Clears the text.
        /// </summary>
        /// <param name="actionTool">Action tool.</param>
        public void ClearText(CustomTool actionTool)
        {
            if (actionTool?.ClearTextTools is { } clearTextTools)
            {
                foreach (var tool in clearTextTools)
                {
                    foreach (var item in Rows)
                    {
                        var column = new CustomTool();
                        if (item.Columns.Any(e => e.CustomToolItem?.ChildElements?.Count > 0))
                        {
                            foreach (var itemColumn in item.Columns)
                            {
                                if (itemColumn?.CustomToolItem?.ChildElements == null) continue;
                                foreach (var child in itemColumn.CustomToolItem.ChildElements)
                                {
                                    column = child?.Columns?.FirstOrDefault(e => e.CustomToolItem?.ToolId == tool.ToolName);
                                    ClearToolText(column, tool);

                                }

                            }

                            continue;
                        }
                        column = item?.Columns?.FirstOrDefault(e => e.CustomToolItem?.ToolId == tool.ToolName);
                        ClearToolText(column, tool);
                    }
                }
            }

        }

        private void ClearToolText(CustomTool column, ClearTextTool tool)
        {

            if (column != null)
            {
                if (column.Type == ToolType.Counter)
                {
                    column.CustomToolItem.ToolSecondValue = string.Empty;
                }
                else if (column.Type == ToolType.Attachment)
                {
                    column.CustomToolItem?.RemoveAttachmentAll();
                }
                else if (column.Type == ToolType.Picker)
                {
                    column.CustomToolItem?.RemovePickerSelectedItem(column.CustomToolItem?.PickerControl);
                }
                else if (column.Type == ToolType.Gps)
                {
                    column.CustomToolItem?.GpsToolSet.ClearPosition();
                }
                else
                {
                    column.CustomToolItem.ToolValue = string.Empty;
                }
                if (tool?.ActionType == ClearTextType.ClearAndSetDefault)
                {
                    column.CustomToolItem?.SetDefault();
                }
            }
        }

        /// <summary>
        /// Sets the statuscheck.
        /// </summary>
        /// <param name="toolName">Tool name.</param>
        public Tuple<string, string, string, string> SetStatuscheck(string toolName = "")
        {
            if (Rows != null)
            {
                foreach (var row in Rows)
                {
                    foreach (var col in row.Columns)
                    {
                        if (col.Type == ToolType.TextBox)
                        {
                            var textBox = (WelralinTextBoxTool)col.ToolProperties;
                            var displayText = textBox.DisplayText;
                            var toolId = textBox.ToolName;
                            var checkStatus = textBox.CheckStatus;
                            if (!string.IsNullOrEmpty(toolId))
                            {
                                var statusList = checkStatus.Split(':').ToList();
                                if (toolName.Length > 0)
                                {
                                    foreach (var status in statusList)
                                    {
                                        var list = status.Split('^').ToList();
                                        if (list.Count == 4 && list[0] == toolName)
                                        {
                                            var checkCondition = list[1];
                                            var checkValue = list[2];
                                            var checkType = list[3];

                                            return new Tuple<string, string, string, string>(checkCondition, checkValue, checkType, displayText);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return new Tuple<string, string, string, string>(string.Empty, string.Empty, string.Empty, string.Empty); ;
        }

        /// <summary>
        /// Sets the statuscheck when change.
        /// </summary>
        /// <returns>The statuscheck when change.</returns>
        /// <param name="toolName">Tool name.</param>
        /// <param name="toolValue">Tool value.</param>
        public List<string> SetStatuscheckWhenChange(string toolName = "", string toolValue = "")
        {
            var value = new List<string>();
            foreach (var row in Rows)
            {
                var col = row.Columns.FirstOrDefault(x => x.Type == ToolType.TextBox);
                if (col != null)
                {
                    var textBox = (WelralinTextBoxTool)col.ToolProperties;
                    var toolId = textBox.ToolName;
                    var checkStatus = textBox.CheckStatus;
                    if (!string.IsNullOrEmpty(toolId))
                    {
                        var statusList = checkStatus.Split(':').ToList();
                        if (toolName.Length > 0)
                        {
                            foreach (var status in statusList)
                            {
                                var list = status.Split('^').ToList();
                                if (list.Count == 4)
                                {
                                    var changedToolName = list[0];
                                    value.Add(changedToolName);

                                }
                            }
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Sets the value list.
        /// </summary>
        /// <param name="list">List.</param>
        /// <param name="toolValue">Tool value.</param>
        public void SetValueList(List<string> list, string toolValue = "")
        {
            if (list != null && list.Count > 0)
            {
                foreach (var item in list)
                {
                    foreach (var row in Rows)
                    {
                        var col = row.Columns.FirstOrDefault(e => e.CustomToolItem?.ToolId == item);
                        if (col != null)
                        {
                            var checkTool = SetStatuscheck(item);
                            var enableFlag = Controls.CustomTool.CheckControllerConditions(new ConditionItem
                            {
                                Condition = checkTool.Item1,
                                ConditionValue = checkTool.Item2,
                                ConditionType = checkTool.Item3,
                                CurrentValue = toolValue
                            });

                            col.CustomToolItem.IsEnable = enableFlag;
                        }
                    }
                }
            }
        }

        private async Task<List<PdfParameter>> GetPdfFields(WelralinPdfButtonTool pdfButton = null, bool validate = false)
        {
            List<PdfParameter> result = new List<PdfParameter>();
            foreach (var row in Rows)
            {
                if (row.Columns != null)
                {
                    foreach (var column in row.Columns)
                    {
                        if (column.CustomToolItem != null)
                        {
                            var pdfParameter = await column.CustomToolItem?.GetPdfParameters(pdfButton, validate);
                            if (pdfParameter?.Count > 0)
                            {
                                if (!pdfParameter.Any(e => !e.IsValid))
                                {
                                    result = result.AddPdfParameters(pdfParameter, true);
                                }
                                else
                                {
                                    return null; // required field not set
                                }
                            }
                        }
                    }
                }

            }

            return result?.Count > 0 ? result : null;
        }
        /// <summary>
        /// Gets the signature parameters.
        /// </summary>
        /// <returns>The signature parameters.</returns>
        /// <param name="toolItem">Tool item.</param>
        /// <param name="pdfButton">Pdf button.</param>
        /// <param name="validate">If set to <c>true</c> validate.</param>
        public List<PdfParameter> GetSignatureParameters(ToolItem toolItem, WelralinPdfButtonTool pdfButton, bool validate)
        {
            var tool = (WelralinRiskEvaluationTool)toolItem.ToolProperties;
            CustomTool signatureTool = GetToolFromRows(toolItem.ToolId, ToolType.RiskEvaluation);
            if (signatureTool != null)
            {
                var signatures = MapSignatures(signatureTool, validate);
                if (signatures == null)
                {
                    CommonOperations.ShowErrorDialog(Page, Properties.Resources.SignatureAllRequired, Properties.Resources.Warning);
                    SetToolAccessbility(pdfButton?.ToolName, true, ActionType.Button);
                    return null;
                }
                return signatures;
            }
            return new List<PdfParameter>();
        }
        /// <summary>
        /// Gets the signature parameters.
        /// </summary>
        /// <returns>The signature parameters.</returns>
        /// <param name="toolItem">Tool item.</param>
        /// <param name="signature">Signature.</param>
        /// <param name="pdfButton">Pdf button.</param>
        /// <param name="validate">If set to <c>true</c> validate.</param>
        public async Task<PdfParameter> GetSignatureParameters(ToolItem toolItem, WelralinSignatureTool signature, WelralinPdfButtonTool pdfButton, bool validate)
        {
            CustomTool customTool = GetToolFromRows(toolItem.ToolId, ToolType.Signature);
            var signatureData = await QuickAccess.GetSignatureData(customTool);
            if (signatureData != null)
            {
                return new PdfParameter
                {
                    FieldName = customTool.CustomToolItem?.ToolId,
                    FieldValue = System.Convert.ToBase64String(signatureData),
                    FieldType = "signature",
                    IsValid = true
                };
            }
            else if (signature.IsRequired & validate)
            {
                CommonOperations.ShowErrorDialog(Page, Properties.Resources.SignatureRequired, Properties.Resources.Warning);
                SetToolAccessbility(pdfButton?.ToolName, true, ActionType.Button);
                return new PdfParameter
                {
                    FieldName = customTool.CustomToolItem?.ToolId,
                    FieldValue = string.Empty,
                    FieldType = "signature",
                    IsValid = false
                };
            }
            return new PdfParameter();
        }

        /// <summary>
        /// Maps the signatures.
        /// </summary>
        /// <returns>The signatures.</returns>
        /// <param name="customTool">Custom tool.</param>
        /// <param name="validate">If set to <c>true</c> validate.</param>
        public static List<PdfParameter> MapSignatures(CustomTool customTool, bool validate)
        {
            var tool = (WelralinRiskEvaluationTool)customTool.ToolProperties;
            var result = new List<PdfParameter>();
            foreach (var signature in customTool.Signatures)
            {
                if (signature.Value != null)
                {
                    var base64 = System.Convert.ToBase64String(signature.Value);
                    if (signature.Key == 1)
                    {
                        result.Add(new PdfParameter
                        {
                            FieldName = customTool.CustomToolItem?.ToolId,
                            FieldValue = base64,
                            FieldType = AutoFillTool.SignatureImage.ToString().ToLower(),
                        });
                    }
                    result.Add(new PdfParameter
                    {
                        FieldName = $"{customTool.CustomToolItem?.ToolId}_{signature.Key}",
                        FieldValue = base64,
                        FieldType = AutoFillTool.SignatureImage.ToString().ToLower(),
                    });
                }
                else if (validate && tool.IsSignatureRequired)
                {
                    return null; // Signature is required but not provided
                }
            }
            return result;
        }
    }
}
