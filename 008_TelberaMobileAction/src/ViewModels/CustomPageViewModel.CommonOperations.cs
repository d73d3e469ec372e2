/*
 * Handles the document side of a custom page: checking a generated PDF into the cloud document
 * store, downloading and opening stored documents, passing scanned QR values to other tools,
 * reacting to label taps and filling mail text from tool values. For a download, DownloadFile
 * builds an Attachment from a document tool or from configured bind texts. ViewDocument then calls
 * DownloadDocument, which fetches the file and saves it locally, and opens the result. On a V10
 * server the file comes from the IFS document call; otherwise GetFileData reads embedded demo
 * content or asks the cloud client. These methods share the view model's Page, Rows, IsOffline and
 * IsLoading state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.Common.Models;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Views;
using Environment = System.Environment;
using Functions = Telbera.Common.Extensions.Functions;
using NavigationManager = Telbera.MobileAction.Code.NavigationManager;
using Resources = Telbera.MobileAction.Properties.Resources;
using QuickAccess = Telbera.MobileAction.Code.QuickAccess;
using Xamarin.Forms;
using FileAttachment = Telbera.MobileAction.Code.FileAttachment;
using Attachment = Telbera.Cloud.Apps.IxlaLix.Client.Portable.Attachment;
using CloudClient = Telbera.MobileAction.Code.CloudClient;

namespace Telbera.MobileAction.ViewModels
{
    /// <summary>
    /// The ViewModel for CustomPage
    /// </summary>
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        /// <summary>
        /// Check in the generated PDF as a new document.
        /// </summary>
        /// <param name="attachment">The instance of <paramref name="attachment"/> class</param>
        /// <param name="toolParameters">The data of tool parameters</param>
        private async Task<string> CheckInEvaluationPdf(FileAttachment attachment, List<ActionParameter> toolParameters)
        {
            // Only the success path assigns this; every failure path returns the literal "Error"
            // instead of a document number.
            string resultDocNo;
            // A null list means the attachment's class and format have no PDF support configured,
            // which leads to the warning dialog below.
            var formats = QuickAccess.GetPdfFileSupport(attachment.FileClass, attachment.FileFormat);
            if (formats != null)
            {
                // Only a TemplatePDF entry replaces the class and format; if there is none, the
                // attachment keeps its own class and format.
                var format = formats.FirstOrDefault(e => e.FileSource == FileSourceType.TemplatePDF);
                if (format != null)
                {
                    attachment.FileClass = format.ClassName;
                    attachment.FileFormat = format.ClassFormat;
                }

                // The title's bind variables are resolved before it is used, so both the check-in
                // record and any error message show the resolved title.
                attachment.FileTitle = QuickAccess.GetBindableString(attachment.FileTitle, toolParameters);
                // Number, sheet and revision are left null for a new document in the preliminary
                // state. KEY_REF is sent only when LuName is non-blank, and LU_NAME only when
                // KeyRef is non-blank, so the object link is sent only when both are present.
                var documentFileData = new DocumentFileData()
                {
                    DOC_CLASS = attachment.FileClass,
                    DOC_FORMAT = attachment.FileFormat,
                    DOC_NO = null,
                    DOC_SHEET = null, 
                    DOC_REV = null,
                    FILE_EXT_ORIGINAL = attachment.FileExtension,
                    FILE_DATA = Convert.ToBase64String(attachment.FileData),
                    ORIGINAL_FILE_NAME = attachment.FileName,
                    LOCAL_PATH = null,
                    TITLE = attachment.FileTitle,
                    DOC_LANGUAGE = null,
                    KEY_REF = !string.IsNullOrWhiteSpace(attachment.LuName) ? attachment.KeyRef : string.Empty,
                    LU_NAME =!string.IsNullOrWhiteSpace(attachment.KeyRef) ? attachment.LuName : string.Empty,
                    SET_STATE = "PRELIMINARY",
                    DOC_TYPE = "ORIGINAL",
                    STATUS = string.Empty,
                    SET_GROUP = "FALSE",
                    GROUP_ID = attachment.GroupId
                };

                // A null result is treated as a failed check-in and shows the cloud error dialog.
                var documentResult = await CloudClient.Instance.CreateAndCheckInDocument(documentFileData);
                if (documentResult != null)
                {
                    resultDocNo = Functions.SafeTrim(documentResult.DOC_NO);
                    // For example, a returned number "1001" shows the check-in text with "(DocNo
                    // #1001)" on a second line; an empty number shows only the first line.
                    string displayResult = !string.IsNullOrEmpty(resultDocNo)
                        ? "        " + Resources.DocumentCheckin + Environment.NewLine + "           (DocNo #" + resultDocNo + ")"
                        : "        " + Resources.DocumentCheckin;

                    // The method waits for the alert to be dismissed before it returns the number.
                    await Page.DisplayAlert(Code.Application.Instance.Title, displayResult, Resources.OK);
                }
                else
                {
                    CommonOperations.ShowErrorDialog(Page, string.Format(Resources.AttachmentError, attachment.FileTitle), Resources.CloudError);
                    return "Error";
                }
            }
            else
            {
                CommonOperations.ShowErrorDialog(Page, Resources.RequiredClassAndFormat, Resources.Warning);
                return "Error";
            }

            return resultDocNo;
        }

        /// <summary>
        /// Only a QR code tool passes its value on: each tool parsed from the binding list receives
        /// the scanned value through SetToolValue, and a null list changes nothing.
        /// </summary>
        public void GetQrCodeBindingTools(ToolItem toolItem, string qrCodeBindingTools)
        {
            if (toolItem.Type == ToolType.QrCodeTool)
            {
                var qrScanToolList = QuickAccess.GetQrScanToolList(qrCodeBindingTools);
                if (qrScanToolList != null)
                {
                    foreach (var item in qrScanToolList)
                    {
                        SetToolValue(item, toolItem.ToolValue);
                    }
                }
            }
        }

        /// <summary>
        /// Download file from document box
        /// </summary>
        /// <param name="toolProperties">The AddoFileDownloadTool configurations</param>
        /// <returns></returns>
        public async Task DownloadFile(AddoFileDownloadTool toolProperties, ToolItem toolItem)
        {
            // Any exception is tracked and shows the download-failed dialog; IsLoading is reset
            // and the tool is made accessible again after both outcomes.
            try
            {
                IsLoading = true;

                if (toolItem.Type == ToolType.FileDownloadTool)
                {
                    var attachmentData = new Attachment();
                    string docFileExtension = string.Empty;
                    bool getAttachmentData = true;
                    // If the configured document tool already holds a document box file, its
                    // metadata is used directly and the back-end lookup is skipped.
                    if (!string.IsNullOrEmpty(toolProperties.DocumentTool))
                    {
                        var tool = GetToolFromRows(toolProperties.DocumentTool, ToolType.DocumentTool);
                        if (tool?.CustomToolItem?.DocBoxFile != null)
                        {
                            // docFileExtension stays empty on this branch, so the file name
                            // fallback below cannot apply, and the name must come from the
                            // document box file.
                            attachmentData = new Attachment
                            {
                                DOC_NO = tool.CustomToolItem?.DocBoxFile.DocumentNumber,
                                DOC_TITLE = tool.CustomToolItem?.DocBoxFile.Title,
                                DOC_SHEET = tool.CustomToolItem?.DocBoxFile.DocumentSheet,
                                DOC_REV = tool.CustomToolItem?.DocBoxFile.DocumentRevision,
                                DOC_CLASS = tool.CustomToolItem?.DocBoxFile.DocumentClass,
                                COPY_FILE_NAME = tool.CustomToolItem?.DocBoxFile.FileName
                            };
                            getAttachmentData = false;
                        }
                    }

                    if (getAttachmentData)
                    {
                        // Base parameters come from the page's current action request, or an empty
                        // list when there is none.
                        var actionRequest = await GetActionRequest(0, false, 0, false);
                        var parameters = actionRequest != null ? actionRequest.Parameters : new List<ActionParameter>();
                        var results = new List<ActionParameter>();
                        if (!string.IsNullOrEmpty(toolProperties.BackEndLogic))
                        {
                            // A second request is built for the back-end call; when none is
                            // available, the fallback carries only the media field names taken
                            // from Rows.
                            var request = await GetActionRequest(0, false, 0, false) ?? new ActionRequest{MediaFields=QuickAccess.GetMediaNames(Rows)};
                            request.Parameters = request.Parameters ?? new List<ActionParameter>();
                            request.IsPageCode = false;
                            request.DbOption = toolProperties.DbOption;
                            request.ActionCode = toolProperties.BackEndLogic;
                            // Bind texts are then resolved against the same parameter list that
                            // was sent to the back end.
                            parameters = request.Parameters;

                            var responses = await CloudClient.Instance.GetActionResponse(request);
                            // Only the first result's parameters are used for binding.
                            if (responses?.Results != null && responses.Results.Count > 0)
                            {
                                results = responses.Results[0].ActionParameters ?? new List<ActionParameter>();
                            }
                        }

                        // Each field is resolved by SetBindText from its configured text, using
                        // both the request parameters and the back-end results.
                        attachmentData = new Attachment
                        {
                            DOC_NO = QuickAccess.SetBindText(toolProperties.DocNumber, parameters, results),
                            DOC_TITLE = QuickAccess.SetBindText(toolProperties.DocTitle, parameters, results),
                            DOC_SHEET = QuickAccess.SetBindText(toolProperties.DocSheet, parameters, results),
                            DOC_REV = QuickAccess.SetBindText(toolProperties.DocRev, parameters, results),
                            DOC_CLASS = QuickAccess.SetBindText(toolProperties.DocClass, parameters, results),
                            COPY_FILE_NAME = QuickAccess.SetBindText(toolProperties.FileName, parameters, results)
                        };
                        docFileExtension = QuickAccess.SetBindText(toolProperties.FileExtension, parameters, results);
                    }

                    // For example, DOC_NO "D42" with extension ".pdf" or "pdf" gives "D42.pdf",
                    // because dots are removed before one is added.
                    if (string.IsNullOrEmpty(attachmentData.COPY_FILE_NAME) && !string.IsNullOrEmpty(attachmentData.DOC_NO) && !string.IsNullOrEmpty(docFileExtension))
                    {
                        attachmentData.COPY_FILE_NAME = attachmentData.DOC_NO + '.' + docFileExtension.Replace(".", "");
                    }

                    // Without a file name no download is attempted.
                    if (!string.IsNullOrEmpty(attachmentData.COPY_FILE_NAME))
                    {
                        // Download file and launch file viewer that is defined for file viewer
                        if (!await ViewDocument(attachmentData))
                        {
                            // ViewDocument returns false when the file could not be fetched or is
                            // not present locally.
                            UserDialogs.Instance.Toast(Resources.FileNotFound);
                        }
                    }
                    else
                    {
                        CommonOperations.ShowErrorDialog(Page, Resources.DownloadFail, Resources.Error);
                    }
                }

                // An info event with no exception is tracked after the flow, even when the tool is
                // not a file download tool.
                CrashesService.TrackInfo(ex: null, CloudClient.Instance.ConnectionInfo.ToDictionary(), AppBase.AppItem.AddoAppName,
                    AppBase.PageItem.AddoPageName, toolProperties.DisplayText, toolItem.Type.ToString());
            }
            catch (Exception ex)
            {
                // The same context is tracked together with the caught exception.
                CrashesService.TrackInfo(ex, CloudClient.Instance.ConnectionInfo.ToDictionary(), AppBase.AppItem.AddoAppName,
                    AppBase.PageItem.AddoPageName, toolProperties.DisplayText, toolItem.Type.ToString(), true);
                CommonOperations.ShowErrorDialog(Page, Resources.DownloadFail, Resources.Error);
            }

            IsLoading = false;
            // Makes the named tool accessible again after either outcome.
            SetToolAccessbility(toolProperties.ToolName, true);
        }

        /// <summary>
        /// View the demo PDF.
        /// </summary>
        private static void ViewDemoPdf()
        {
            // The Attachment is built only to supply COPY_FILE_NAME, an embedded resource name;
            // its other fields are not read here.
            var demoFileName = "MobileActionDemoPdf.pdf";
            byte[] demoContent = CommonOperations.GetDemoContent(
                new Attachment
                {
                    DOC_TITLE = "Risk Library Form",
                    COPY_FILE_NAME = "Telbera.MobileAction.DataModels.DemoModel.Documents.MobileActionDemoPdf.pdf",
                    DOC_CLASS = "MobileAction",
                    DOC_NO = "DemoPdf",
                    DOC_SHEET = "1",
                    DOC_REV = "Z1"
                }.COPY_FILE_NAME);
            // The demo file is written under files/Temp under a fixed name, replacing any earlier
            // copy, and is then opened.
            string tempFileFolderPath = FileService.ToAbsolutePath("files/Temp");
            FileService.Instance.CreateDirectory(tempFileFolderPath);
            string filePath = Path.Combine(tempFileFolderPath, demoFileName);
            FileService.Save(filePath, demoContent);
            FileService.Instance.Open(filePath);
        }

        /// <summary>
        /// Downloads the and view document.
        /// </summary>
        /// <param name="attachment">The attachment for the device to download.</param>
        /// <returns>The value of <see cref="bool"/></returns>
        public async Task<bool> ViewDocument(Attachment attachment)
        {
            // DoLoading drives the main view model's IsLoading through the setter callback. The
            // result is true only when a path was returned and a file exists there.
            return await Functions.DoLoading(async () =>
            {
                string fileToOpen = await DownloadDocument(attachment, IsOffline);
                bool fileExists = !string.IsNullOrEmpty(fileToOpen) && FileService.Instance.Exists(fileToOpen);
                if (fileExists)
                {
                    FileService.Instance.Open(fileToOpen);
                }

                return fileExists;
            }, value => Page.MainViewModel.IsLoading = value);
        }

        public async Task<string> DownloadDocument(Attachment attachment, bool useCache = false)
        {
            string result = null;
            // Starts with null FileData, so a failed V10 call leaves the result null.
            Attachment attachmentWithData = new Attachment { FileData = null };
            // V10 servers serve the ORIGINAL document type in the current culture; other versions
            // use cached data or GetFileData.
            if (CloudClient.Instance.ConnectionInfo.IFSVersion == ADDOIFSVersion.V10)
            {
                var response = await CloudClient.Instance.GetIFSDocument(new IFSDocument
                {
                    No = attachment.DOC_NO,
                    Class = attachment.DOC_CLASS,
                    Rev = attachment.DOC_REV,
                    Sheet = attachment.DOC_SHEET,
                    Type = "ORIGINAL",
                    DbLocale = LocaleService.GetCurrentCultureName()
                });
                if (response?.IsSuccess == true)
                {
                    // The caller's attachment is changed in place: it gets the file data, and its
                    // copy file name becomes the server's original file name.
                    attachmentWithData = attachment;
                    attachmentWithData.FileData = response.FileData;
                    attachmentWithData.COPY_FILE_NAME = response.OriginalFileName;
                }
                else if (!string.IsNullOrEmpty(response?.ErrorMessage))
                {
                    // After either error dialog FileData is still null, so the method returns
                    // null.
                    await Page.DisplayDialog(Resources.Error, response?.ErrorMessage, Resources.Cancel);
                }
                else
                {
                    await Page.DisplayDialog(Resources.Error, Resources.DownloadFail, Resources.Cancel);
                }
            }
            else
            {
                // With useCache outside demo mode, the attachment is used as it stands and no
                // fetch is made.
                attachmentWithData = useCache && !Code.Application.Instance.IsDemo ? attachment : await GetFileData(attachment);
            }

            // Null FileData gives a null result. An empty string means the local copy under
            // Attachments, found by file name, is used. Any other content is saved through
            // SaveAttachment, and the path it returns is used.
            if (attachmentWithData?.FileData != null)
            {
                result = string.IsNullOrEmpty(attachmentWithData.FileData)
                    ? CommonOperations.GetLocalTargetPath(attachmentWithData.COPY_FILE_NAME, "Attachments")
                    : SaveAttachment(new Models.Attachment(attachmentWithData));
            }

            return result;
        }

        /// <summary>
        /// Retrieve <see cref="Attachment" />.
        /// </summary>
        /// <param name="item">The <see cref="Attachment" /> item.</param>
        /// <returns>The <see cref="Attachment" /> task.</returns>
        /// <remarks>The instance of the <see cref="Attachment" />.</remarks>
        private async Task<Attachment> GetFileData(Attachment item)
        {
            Attachment attachmentWithData = null;
            // In demo mode the content comes from the embedded resource named by COPY_FILE_NAME
            // and is written into the caller's item as Base64.
            if (Code.Application.Instance.IsDemo)
            {
                byte[] demoContent = CommonOperations.GetDemoContent(item.COPY_FILE_NAME);
                attachmentWithData = item;
                attachmentWithData.FileData = Convert.ToBase64String(demoContent);
            }
            else
            {
                attachmentWithData = await CloudClient.Instance.GetAttachmentData(item);
                // A cloud error reported by NoCloudError discards whatever data was returned.
                if (!QuickAccess.NoCloudError(Page, CloudClient.Instance.ServiceModeStatus,false))
                {
                    attachmentWithData = null;
                }
            }

            // If attachment is null, file path is not set.
            if (attachmentWithData != null && string.IsNullOrEmpty(attachmentWithData.FileData))
            {
                attachmentWithData = null;
            }

            return attachmentWithData;
        }

        /// <summary>
        /// Jump to other page or display url.
        /// </summary>
        /// <param name="toolItem">ToolItem object</param>
        /// <returns></returns>
        public async Task TapLabel(ToolItem toolItem)
        {
            // A hyperlink with a URL opens that URL.
            if (toolItem.DisplayFormat == DisplayFormat.HyperLink && !string.IsNullOrEmpty(toolItem.UrlText))
            {
                await GotoUrl(toolItem.UrlText);
            }
            else if (!string.IsNullOrEmpty(toolItem.OriginalText) && toolItem.OriginalText.Length > toolItem.MaxLength)
            {
                NavigationManager.Instance.OpenPage(new LabelDisplayPage(Page, toolItem.OriginalText));
            }
        }

        /// <summary>
        /// Jump to other page or display url.
        /// </summary>
        /// <param name="toolItem">ToolItem object</param>
        /// <param name="backEndCode"></param>
        /// <returns></returns>
        public async Task TapLabelInfo(CustomTool toolItem, string backEndCode,short dbOption)
        {
            // The cast requires the tool's properties to be an AddoInfoLabelTool; the back-end
            // logic run comes from those properties.
            var toolPro = (AddoInfoLabelTool)toolItem.ToolProperties;
            await ActionCommand(toolItem, toolPro.BackEndLogic, false, dbOption: dbOption);
        }

        /// <summary>
        /// Replaces the bind variables in the mail text with the tool values.
        /// </summary>
        /// <param name="text">The text.</param>
        private string GetMailBody(string text)
        {
            // Null or empty text is returned as given.
            if (!string.IsNullOrEmpty(text))
            {
                // For example, "Hi {NAME}" with a tool bound to NAME holding "Ann" becomes "Hi
                // Ann"; variables with no matching tool stay in the text as written.
                var bindVariables = QuickAccess.GetTextBindVariables(text);
                
                foreach (var bindVariable in bindVariables)
                {
                    var customTool = GetToolVal_BindingName(bindVariable);
                    if (customTool != null)
                    {
                        // A tool without a value inserts an empty string.
                        var value = customTool.CustomToolItem?.ToolValue ?? string.Empty;
                        if (customTool.Type == ToolType.GpsTool)
                        {
                            // A GPS tool inserts its position instead of its tool value.
                            value = customTool.CustomToolItem?.GpsToolSet.GpsPosition;
                        }

                        var searchString = "{" + bindVariable + "}";
                        // Replace substitutes every occurrence of the variable in the text.
                        text = text.Replace(searchString, value);
                    }
                }
            }

            return text;
        }

        /// <summary>
        /// Get custom tool data by binding name.
        /// </summary>
        /// <param name="bindingName">The binding name.</param>
        /// <returns>The value of <see cref="CustomTool"/>.</returns>
        public CustomTool GetToolVal_BindingName(string bindingName)
        {
            // Rows are scanned in order and the first matching column is returned, so with
            // duplicate binding names the earliest one wins; null is returned when nothing
            // matches.
            foreach (var item in Rows)
            {
                var bindCol = item.Columns.FirstOrDefault(i => i.CustomToolItem?.BindingName == bindingName);
                if (bindCol != null)
                {
                    return bindCol;
                }
            }

            return null;
        }

        /// <summary>
        /// Retrieve content from a file path.
        /// </summary>
        /// <param name="filePath">The file path</param>
        /// <returns>The data <see cref="byte" /> array.</returns>
        private static byte[] GetFileContent(string filePath)
        {
            // A load failure shows a file-not-found toast and returns null, not an exception.
            byte[] content = null;
            try
            {
                content = FileService.Load(filePath);
            }
            catch (Exception)
            {
                string message = Resources.FileNotFound;
                UserDialogs.Instance.Toast(message);
            }

            return content;
        }
    }
}
