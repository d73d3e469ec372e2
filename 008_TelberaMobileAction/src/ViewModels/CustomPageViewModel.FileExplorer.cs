/*
 * Partial view-model logic for a custom page that uploads a local file as a cloud document, turns
 * tools on and off from a radio selection, opens document-box folders and files, builds
 * file-explorer list rows from backend action results, and colours a risk circle from two picker
 * selections. Most entry points raise IsLoading before awaiting the cloud client and lower it at
 * the end. Several of them hand a tool back through SetToolAccessbility when they finish. Backend
 * requests start from GetActionRequest, which carries the page's current parameters, and then get
 * an action code from page or tool configuration before CloudClient.Instance.GetActionResponse is
 * awaited. Rows for returned results are made by building a child CustomPageViewModel from each
 * result's parameters and passing a template row to SetChildElements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.DocBox;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Color = Xamarin.Forms.Color;
using CloudClient = Telbera.MobileAction.Code.CloudClient;
using Telbera.Common.Code;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel:RefreshableViewModel<object>
    {
        /// <summary>
        /// Builds a DocumentFileData from the tool's bound properties and the file's bytes, sends
        /// it through CreateAndCheckInDocument, and reports the outcome in an alert or an error
        /// dialog. Because the method is async void, callers cannot await its completion.
        /// </summary>
        public async void UploadFile(ToolItem toolItem, WelralinFileUploadTool toolProperties)
        {
            IsLoading = true;
            // Only FileUpload tools do any work; for any other type the method just clears
            // IsLoading and calls SetToolAccessbility below.
            if (toolItem.Type == ToolType.FileUpload)
            {
                var options = await this.GetActionRequest();

                // With no current request, every binding resolves against an empty list; the same
                // additional-parameter list is passed to each SetBindText call below.
                var varBindingParameters = options != null ? options.Parameters : new List<ActionParameter>();
                var varAdditionalParameters = new List<ActionParameter>();

                // The bound file name is read through GetFileContent and stored as Base64 on the
                // tool properties, so FILE_DATA below is resolved from this value.
                toolProperties.FileData =  Convert.ToBase64String(GetFileContent(toolProperties.FileName.SetBindText(varBindingParameters, varAdditionalParameters)));    //To be converted to base64

                // Each field is resolved through SetBindText against the same parameters.
                // FILE_EXT_ORIGINAL drops the dot: "report.pdf" gives ".pdf", LastIndexOf('.') is
                // 0, and Substring(1) yields "pdf"; a name without an extension gives "", index -1
                // + 1 = 0, so the result stays "". TITLE uses the bound DocTitle, else the file
                // name without its extension ("report"), else empty. The state, type and group
                // fields are fixed literals.
                var documentFileData = new DocumentFileData
                    {
                        DOC_CLASS = toolProperties.DocClass.SetBindText(varBindingParameters, varAdditionalParameters),
                        DOC_FORMAT =toolProperties.Format.SetBindText(varBindingParameters, varAdditionalParameters),
                        DOC_SHEET = toolProperties.DocSheet.SetBindText(varBindingParameters, varAdditionalParameters),
                        DOC_REV = toolProperties.DocRev.SetBindText(varBindingParameters, varAdditionalParameters),
                        FILE_EXT_ORIGINAL = Path.GetExtension(toolProperties.FileName.SetBindText(varBindingParameters, varAdditionalParameters)).Substring(Path.GetExtension(toolProperties.FileName.SetBindText(varBindingParameters, varAdditionalParameters)).LastIndexOf('.') + 1),
                        FILE_DATA = toolProperties.FileData.SetBindText(varBindingParameters, varAdditionalParameters),
                        ORIGINAL_FILE_NAME = toolProperties.FileName.SetBindText(varBindingParameters, varAdditionalParameters),
                        LOCAL_PATH = toolProperties.FileName.SetBindText(varBindingParameters, varAdditionalParameters),
                        TITLE = !string.IsNullOrEmpty(toolProperties.DocTitle.SetBindText(varBindingParameters, varAdditionalParameters))?toolProperties.DocTitle.SetBindText(varBindingParameters, varAdditionalParameters):(!string.IsNullOrEmpty(toolProperties.FileName.SetBindText(varBindingParameters, varAdditionalParameters)) ? Path.GetFileNameWithoutExtension(toolProperties.FileName.SetBindText(varBindingParameters, varAdditionalParameters)) : string.Empty),
                        DOC_LANGUAGE = null,
                        SET_STATE = "PRELIMINARY",
                        DOC_TYPE = "ORIGINAL",
                        STATUS = string.Empty,
                        SET_GROUP = "FALSE",
                        LU_NAME = toolProperties.LuName.SetBindText(varBindingParameters, varAdditionalParameters),
                        KEY_REF = toolProperties.FileObj.SetBindText(varBindingParameters, varAdditionalParameters),
                        GROUP_ID = toolProperties.IFSGroupId.SetBindText(varBindingParameters, varAdditionalParameters)
                    };

                // An empty title or an empty Base64 payload skips the cloud call and shows the
                // same attachment error as a failed upload.
                if (!string.IsNullOrEmpty(documentFileData.TITLE) && !string.IsNullOrEmpty(documentFileData.FILE_DATA))
                {
                    // A null result counts as failure; any non-null result counts as success, even
                    // without a document number.
                    var retDocumentFileData = await CloudClient.Instance.CreateAndCheckInDocument(documentFileData);
                    if (retDocumentFileData != null)
                    {
                        var title = Code.Application.Instance.Title;
                        var ok = Resources.OK;
                        // The document number line is added only when DOC_NO is non-blank; the
                        // leading spaces pad the text inside the alert.
                        var message = !string.IsNullOrWhiteSpace(retDocumentFileData.DOC_NO) ? "        "+Resources.DocumentUpload+Environment.NewLine+"           (DocNo #"+retDocumentFileData.DOC_NO+")" : "        " + Resources.DocumentUpload;
                        await ((Xamarin.Forms.Page)Page).DisplayAlert(title, message, ok);
                    }
                    else
                    {
                        CommonOperations.ShowErrorDialog(Page, string.Format(Resources.AttachmentError, documentFileData.TITLE), Resources.CloudError);
                    }
                }
                else
                {
                    CommonOperations.ShowErrorDialog(Page, string.Format(Resources.AttachmentError, documentFileData.TITLE), Resources.CloudError);
                }
            }
            // Reached for every tool type and every outcome, clearing the spinner and passing true
            // to SetToolAccessbility for this tool's name.
            IsLoading = false;
            this.SetToolAccessbility(toolProperties.ToolName, true);
        }

        /// <summary>
        /// Applies radio-button driven accessibility or visibility to the listed tools in two
        /// passes over the same list.
        /// </summary>
        public void TakeRadioButtonAction(List<RadioButtonStatus> actionList, string currentValue)
        {
            // The first pass sets every listed tool to the opposite of its Action, whatever its
            // Value. Entries whose type is not Accessibility are all handled as Visibility.
            foreach (var actionStatus in actionList)
            {
                if (actionStatus.ActionType == ActionType.Accessibility)   //if it's accessibility
                {
                    this.SetToolAccessbility(actionStatus.ToolId, !actionStatus.Action);   //then make false if it's true, otherwise true
                }
                else   //if it's visibility
                {
                    this.SetToolAccessbility(actionStatus.ToolId, !actionStatus.Action, ActionType.Visibility);   //then make false if it's true and visible, otherwise true
                }
            }

            // The second pass must run after the first, because it overrides only the entries
            // whose Value matches the selection. Example: entries (Yes → T1, Action true) and (No
            // → T2, Action true) with currentValue "Yes" leave T1 true and T2 false. If a tool
            // appears under both values, the selected entry wins because it is written last.
            foreach (var actionStatus in actionList)
            {
                if (actionStatus.Value.Equals(currentValue))  //filtering selected radiobutton
                {
                    if (actionStatus.ActionType == ActionType.Accessibility)  //if it's accessibility
                    {
                        this.SetToolAccessbility(actionStatus.ToolId, actionStatus.Action);
                    }
                    else   //if it's visibility
                    {
                        this.SetToolAccessbility(actionStatus.ToolId, actionStatus.Action, ActionType.Visibility);
                    }
                }
            }
        }

        /// <summary>
        /// Opens a folder from the parent page's folder explorer panel; what happens next depends
        /// on the panel's ExplorerType.
        /// </summary>
        public async Task FolderCommand(AppBaseViewModel currentAppBase, CustomPageViewModel parentViewModel, DocBoxFolder docBoxFolder, WelralinFolderButtonTool folderButton, NextPage nextPage)
        {
            IsLoading = true;
            // Requires the parent's page definition rows and at least one row on the parent view
            // model; otherwise only the cleanup at the end runs.
            if (parentViewModel?.AppBase?.PageItem?.Rows!= null && parentViewModel.Rows.Count>0)
            {
                // Uses the first definition row that contains any FolderExplorerPanel column, and
                // reads the panel properties from Columns[0] of that row.
                var panelRow = parentViewModel.AppBase.PageItem.Rows.FirstOrDefault(c => c.Columns != null && c.Columns.Any(d => d.AddoToolType.Equals(ToolType.FolderExplorerPanel.ToString())));
                if (panelRow?.Columns != null && panelRow.Columns.Count > 0)
                {
                    var properties = (WelralinDoxBoxPanelTool) RowItem.GetToolProperties(ToolType.FolderExplorerPanel, panelRow.Columns[0].AddoToolProperty);
                    var options = await GetActionRequest();
                    
                    // ExplorerType values other than these two cases fall through without any
                    // navigation.
                    switch (properties.ExplorerType)
                    {
                        case FolderExplorerType.ExplorerPage:
                            // The new page context takes its page, page item and app from this
                            // view model, but its results from currentAppBase.
                            var newAppBase = new AppBaseViewModel { Page=this.AppBase.Page, PageItem =this.AppBase.PageItem, AppItem = this.AppBase.AppItem, Results = currentAppBase.Results}; 
                            var fileResults = new List<ActionReturnResult>();
                            // The target page is looked up by the panel's ToolName, and its first
                            // row with a FileExplorerPanel column supplies the backend logic that
                            // lists the files.
                            var newPage = LocalLogic.GetPage(newAppBase.AppItem, properties.ToolName);
                            if (newPage != null && newPage.Rows != null)
                            {
                                var filePanelRow = newPage.Rows.FirstOrDefault(c => c.Columns != null && c.Columns.Any(a => a.AddoToolType.Equals(ToolType.FileExplorerPanel.ToString())));
                                if (filePanelRow?.Columns != null && filePanelRow.Columns.Count > 0)
                                {
                                    var fileProperties = (WelralinFileExplorerPanelTool) RowItem.GetToolProperties(ToolType.FileExplorerPanel, filePanelRow.Columns[0].AddoToolProperty);
                                    // Files are fetched only when a request exists and
                                    // BackEndLogic is set; the request object returned by
                                    // GetActionRequest is changed in place.
                                    if (options != null && !string.IsNullOrEmpty(fileProperties.BackEndLogic))
                                    {
                                        options.ActionCode = fileProperties.BackEndLogic;
                                        options.Parameters = options.Parameters ?? new List<ActionParameter>();
                                        // The object type and key parameters, the folder values
                                        // and the fetch are added only when the panel's LuName and
                                        // KeyRef names and the folder's default object type and
                                        // key are all non-empty.
                                        if (!string.IsNullOrEmpty(properties.LuName) && !string.IsNullOrEmpty(docBoxFolder.DefaultObjectType) && !string.IsNullOrEmpty(properties.KeyRef) && !string.IsNullOrEmpty(docBoxFolder.DefaultObjectKey))
                                        {
                                            options.Parameters.Add(new ActionParameter { FieldName = properties.LuName, FieldValue = docBoxFolder.DefaultObjectType });
                                            options.Parameters.Add(new ActionParameter { FieldName = properties.KeyRef, FieldValue = docBoxFolder.DefaultObjectKey });
                                            var values = QuickAccess.GetDocBoxFolderValues(folderButton.FolderPropertyList, docBoxFolder);
                                            options.Parameters.AddRange(values);
                                            // PreviousParameters points to the same list that is
                                            // sent, including the folder parameters added above.
                                            newAppBase.PreviousParameters = options.Parameters;
                                            var actionResponse = await CloudClient.Instance.GetActionResponse(options, 20, 0, 100);
                                            // Results are taken only when the response exists,
                                            // reports no cloud error and has a result list;
                                            // otherwise fileResults stays empty.
                                            if (actionResponse != null && QuickAccess.NoCloudError(Page, actionResponse) && actionResponse.Results != null)
                                            {
                                                fileResults = actionResponse.Results;
                                            }
                                        }
                                    }
                                }
                            }
                            // FolderPage opens even when the fetch was skipped or failed; in that
                            // case it gets an empty result list.
                            NavigationManager.Instance.OpenPage(new FolderPage(Page, newAppBase, parentViewModel, docBoxFolder, properties, fileResults), true);
                            break;
                        case FolderExplorerType.ExplorerLogic:
                            // Logic-type explorers skip the folder page and go straight to the
                            // details page with the current app parameters.
                            await GotoDetailsPage(nextPage, currentAppBase.Parameters, new List<ActionParameter>());
                            break;
                    }
                }
            }
            
            // Runs whether or not a panel was found, calling SetToolAccessbility with its default
            // arguments for the folder button.
            this.SetToolAccessbility(folderButton.ToolName);
            IsLoading = false;
        }

        /// <summary>
        /// Opens the details page for a file with the given parameters and an empty
        /// additional-parameter list.
        /// </summary>
        public async Task FileCommand(List<ActionParameter> parameters, NextPage nextPage)
        {
            await GotoDetailsPage(nextPage, parameters, new List<ActionParameter>());
        }


        /// <summary>
        /// Calls ChangeToolFormats once for each index from 0 to resultsNumber − 1; the calls are
        /// not awaited, because ChangeToolFormats is async void.
        /// </summary>
        private void ChangeToolFormatsListPage(int resultsNumber)
        {
            for (int i = 0; i < resultsNumber; i++)
            {
                ChangeToolFormats(true, true, i);
            }
        }
        
        /// <summary>
        /// Runs SingleToolFormatChange on each row's own tool and on the page-wide tool list,
        /// awaiting each call in turn. Because the method is async void, control returns to the
        /// caller at the first await.
        /// </summary>
        public async void ChangeToolFormats(bool isPageLoading=false, bool isListItem=false, int rowNumber = 0)
        {
            // The per-tool formats are applied, and all tools are re-evaluated once for each row.
            if (this.Rows != null && this.Rows.Count > 0)
            {
                foreach (var control in this.Rows)
                {
                    if (control.CustomTool != null)
                    {
                        // The row's own custom tool is formatted before the page-wide tools.
                        await SingleToolFormatChange(control.CustomTool);
                    }

                    var allTools = this.GetAllTools();
                    foreach (var tool in allTools)
                    {
                        await SingleToolFormatChange(tool);
                    }
                }
            }

            // Rows?.Count is null when Rows is null, so the comparison is then false. IsLoading is
            // cleared only when rowNumber is at least the row count: with 3 rows, 3 clears it and
            // the default 0 does not; with an empty list, 0 clears it. Through
            // ChangeToolFormatsListPage, this needs resultsNumber to be greater than Rows.Count.
            if (rowNumber >= Rows?.Count && Rows != null)
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Builds one file-button RowItem for each backend result of a file explorer panel. Returns
        /// an empty list, never null, when the panel page, its rows, its BackEndCode or a
        /// successful response is missing.
        /// </summary>
        private async Task<List<RowItem>> SetFileExplorerPanel(WelralinRowTool row, IWelralinTool toolProperty)
        {
            if (row?.Columns != null && row.Columns.Count > 0)
            {
                var fileExplorerPanelTool = (WelralinFileExplorerPanelTool)toolProperty;
                var fileExplorerPanel = LocalLogic.GetPage(AppBase.AppItem, fileExplorerPanelTool.ToolName);
                if (fileExplorerPanel != null)
                {
                    if (fileExplorerPanel?.Rows != null && !string.IsNullOrEmpty(fileExplorerPanel.BackEndCode))
                    {
                        // Falls back to a new POST request with no parameters when
                        // GetActionRequest returns null; with either request, the fields below are
                        // then set.
                        var options = await GetActionRequest(fileExplorerPanel.DbOption) ?? new ActionRequest
                        {
                            HttpMethod = HttpPost.POST.ToString(),
                            Parameters = new List<ActionParameter>(),
                            DbOption = fileExplorerPanel.DbOption
                        };
                        // Media field names come from the panel page's rows, for both kinds of
                        // request.
                        options.MediaFields = QuickAccess.GetMediaNames(fileExplorerPanel.Rows);
                        options.ActionCode = fileExplorerPanel.BackEndCode;
                        options.IsPageCode = true;

                        var rows = new List<RowItem>();
                        var response = await CloudClient.Instance.GetActionResponse(options, 20, 0, 100);
                        // Requires IsSuccess as well as no cloud error; any failure drops through
                        // to the empty list at the end.
                        if (response != null && response.IsSuccess && QuickAccess.NoCloudError(Page, response) && response.Results != null)
                        {
                            foreach (var result in response.Results)
                            {
                                var fileAppBase = new AppBaseViewModel { PageItem = AppBase.PageItem, AppItem = AppBase.AppItem, Page = Page, Results = new List<ActionReturnResult>() };
                                // The same first FileButton row is the template for every result;
                                // if the panel has no such row, no rows are built and the empty
                                // list is still returned.
                                var fileRow = fileExplorerPanel.Rows.FirstOrDefault(c => c.Columns != null && c.Columns.Any(a => a.AddoToolType.Equals(ToolType.FileButton.ToString())));
                                if (fileRow != null)
                                {
                                    // Each child view model receives that result's
                                    // ActionParameters, so the shared template row shows different
                                    // data for each result.
                                    var fileViewModel = new CustomPageViewModel(AppBase.Page, fileAppBase, result.ActionParameters, false);
                                    var childRow = SetChildElements(fileRow, fileViewModel, null);
                                    if (childRow != null)
                                    {
                                        rows.Add(childRow);
                                    }
                                }
                            }

                            return rows;
                        }
                    }
                }
            }

            return new List<RowItem>();
        }

        /// <summary>
        /// Variant that builds folder-button rows from the list view panel's backend results,
        /// keeping IsLoading raised while it runs.
        /// </summary>
        private async Task<List<RowItem>> SetFileExplorerPanelNew(WelralinRowTool row, IWelralinTool toolProperty)
        {
            IsLoading = true;
            var rows = new List<RowItem>();
            if (row?.Columns != null && row.Columns.Count > 0)
            {
                var properties = (WelralinFileExplorerPanelTool)toolProperty;
                var listViewPanel = LocalLogic.GetPage(AppBase.AppItem, properties.ToolName);
                if (listViewPanel?.Rows != null && !string.IsNullOrEmpty(listViewPanel.BackEndCode))
                {
                    // Unlike SetFileExplorerPanel, MediaFields is filled only in the fallback
                    // request, and from this view model's Rows; a request from GetActionRequest
                    // keeps its own media fields.
                    var options = await GetActionRequest(listViewPanel.DbOption) ?? new ActionRequest
                    {
                        HttpMethod = HttpPost.POST.ToString(),
                        Parameters = new List<ActionParameter>(),
                        DbOption = listViewPanel.DbOption,
                        MediaFields = QuickAccess.GetMediaNames(Rows)
                    };
                    options.ActionCode = listViewPanel.BackEndCode;
                    options.IsPageCode = true;

                    var response = await CloudClient.Instance.GetActionResponse(options, 20, 0, 100);
                    if (response != null && response.IsSuccess && QuickAccess.NoCloudError(Page, response) && response.Results != null)
                    {
                        foreach (var result in response.Results)
                        {
                            // Rows are added only when the string form of ExplorerType equals this
                            // literal; for any other type the response is still fetched but the
                            // list stays empty.
                            if (properties.ExplorerType.ToString() == "kelvo")
                            {
                                var listAppBase = new AppBaseViewModel { PageItem = AppBase.PageItem, AppItem = AppBase.AppItem, Page = Page, Results = new List<ActionReturnResult>() };
                                var listRow = listViewPanel.Rows.FirstOrDefault(c => c.Columns != null && c.Columns.Any(a => a.AddoToolType.Equals(ToolType.FolderButton.ToString())));
                                if (listRow != null)
                                {
                                    var listViewModel = new CustomPageViewModel(AppBase.Page, listAppBase, result.ActionParameters, false);
                                    var childRow = SetChildElements(listRow, listViewModel, null);
                                    if (childRow != null)
                                    {
                                        rows.Add(childRow);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every path reaches this point, so on failure the caller gets an empty list rather
            // than null.
            IsLoading = false;
            return rows;
        }

        /// <summary>
        /// Maps two picker selections onto a risk grid: the likelihood picker supplies the row
        /// index and row count, and the other picker supplies the column index and column count.
        /// </summary>
        public Color GetCircleColor(ToolItem customToolItem, string relatedToolId, RiskCategoryType riskType, int greenRange, int yellowRange)
        {
            var relatedTool = GetToolFromRows(relatedToolId, ToolType.Circle);
            if (relatedTool != null)
            {
                var firstValue = string.Empty;
                var secondValue = string.Empty;
                // For Likelihood, this tool is the row source and the related circle tool the
                // column source; any other risk type swaps the two.
                if (riskType == RiskCategoryType.Likelihood)
                {
                    firstValue = customToolItem?.ToolValue;
                    secondValue = relatedTool.CustomToolItem?.ToolValue;
                }
                else
                {
                    firstValue = relatedTool.CustomToolItem?.ToolValue;
                    secondValue = customToolItem?.ToolValue;
                }

                // Returns Transparent when the related tool is missing or either selection is
                // empty.
                if (!string.IsNullOrEmpty(firstValue) && !string.IsNullOrEmpty(secondValue))
                {
                    var index1 = 0;
                    var index2 = 0;
                    var numberOfRows = 0;
                    var numberOfColumns = 0;
                    // Example: a likelihood picker of 5 items set to its third value and a related
                    // picker of 4 items set to its second give GetSimpleColorOf(2, 1, 5, 4,
                    // greenRange, yellowRange).
                    if (riskType == RiskCategoryType.Likelihood)
                    {
                        index1 = customToolItem.PickerItems.Values.IndexOf(firstValue);
                        index2 = relatedTool.CustomToolItem.PickerItems.Values.IndexOf(secondValue);
                        numberOfRows = customToolItem.PickerItems.Count;
                        numberOfColumns = relatedTool.CustomToolItem.PickerItems.Count;
                    }
                    else
                    {
                        index2 = customToolItem.PickerItems.Values.IndexOf(secondValue);
                        index1 = relatedTool.CustomToolItem.PickerItems.Values.IndexOf(firstValue);
                        
                        numberOfColumns = customToolItem.PickerItems.Count;
                        numberOfRows = relatedTool.CustomToolItem.PickerItems.Count;
                    }

                    return QuickAccess.GetSimpleColorOf(index1, index2, numberOfRows, numberOfColumns, greenRange, yellowRange);
                }
            }

            return Color.Transparent;
        }
        
        /// <summary>
        /// Sets the circle tool's right colour either to the default colour or to the computed risk
        /// colour; the riskType text is converted with Likelihood passed as the default.
        /// </summary>
        public void SetCircleColor(ToolItem customToolItem, string relatedToolId, string circleToolId, string riskType, bool setToDefault = false, int greenRange = 0, int yellowRange = 0)
        {
            var circleTool = GetToolFromRows(circleToolId, ToolType.Circle);
            if (circleTool != null)
            {
                var color = setToDefault
                    ? ToolDefault.DefaultCircleColor
                    : GetCircleColor(customToolItem, relatedToolId, riskType.ToCustomEnum<RiskCategoryType>(RiskCategoryType.Likelihood),
                        greenRange, yellowRange);
                // Transparent means no colour could be computed, so the circle keeps its current
                // colour.
                if (color != Color.Transparent)
                {
                    circleTool.CustomToolItem.RightCircleColor = color;
                }
            }
        }

        /// <summary>
        /// Registers a tool's formatting rules once. The list is created on first use, null or
        /// empty formattings are ignored, and a later call for a ToolId that is already registered
        /// does not replace the first entry.
        /// </summary>
        public void AddFormattingStatusList(List<FormattingStatus> formattings, string toolId)
        {
            this.FormattingStatusList = this.FormattingStatusList ?? new List<FormattingStatusItem>();
            if (formattings?.Count > 0 && !FormattingStatusList.Any(e=>e.ToolId.Equals(toolId)))
            {
                FormattingStatusList.Add(new FormattingStatusItem{ToolId=toolId, Formattings = formattings});
            }
        }
    }
}
