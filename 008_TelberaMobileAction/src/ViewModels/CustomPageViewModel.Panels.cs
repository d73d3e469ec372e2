/*
 * Builds and fills the rows of a custom page's panel tools. Attachment and doc box panels post a
 * backend action through CloudClient and turn each returned result into a button or row.
 * Expandable and footer panels look up another page by tool name and render its rows through
 * SetChildElements. Doc box results are sorted into folder or file rows by explorer type, each in
 * a new CustomPageViewModel carrying that result's parameters. SetSamePage and BindListValues then
 * push parameter values into the columns already in Rows, either for the whole page or for one
 * list result's block of rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.DocBox;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using CloudClient = Telbera.MobileAction.Code.CloudClient;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        /// <summary>
        /// Returns an empty list unless the row has columns, the tool has BackEndLogic, and the
        /// call returns at least one result. The cast means toolProperty must be an
        /// AddoAttachmentPanelTool, or an InvalidCastException is thrown.
        /// </summary>
        private async Task<List<AddoAttachmentListButtonTool>> SetAttachmentPanel(AddoRowTool row, IAddoTool toolProperty)
        {
            if (row?.Columns != null && row.Columns.Count > 0)
            {
                // check if this attachmentPanel tool has a backend call to be made
                var properties = (AddoAttachmentPanelTool)toolProperty;
                if (!string.IsNullOrEmpty(properties.BackEndLogic))
                {
                    // The request posts the current AppBase parameters, or an empty list if there
                    // are none, and names the media fields found in this page's Rows.
                    var backendRequest = new ActionRequest
                    {
                        ActionCode = properties.BackEndLogic,
                        IsPageCode = false,
                        HttpMethod = HttpPost.POST.ToString(),
                        Parameters = AppBase.Parameters ?? new List<ActionParameter>(),
                        MediaFields = QuickAccess.GetMediaNames(Rows)
                    };
                    var actionResult = await CloudClient.Instance.GetActionResponse(backendRequest);
                    // This passes false to NoCloudError, where the doc box panel passes skipError:
                    // true. On success a null Results is replaced by an empty list, so the check
                    // below only needs the count.
                    if (actionResult.IsSuccess && QuickAccess.NoCloudError(Page, actionResult, false))
                    {
                        actionResult.Results = actionResult.Results ?? new List<ActionReturnResult>();
                    }

                    var additionalRows = new List<AddoAttachmentListButtonTool>();
                    if (actionResult.Results != null && actionResult.Results.Count > 0)
                    {
                        // Each result becomes one attachment button. Every Attachment field is
                        // read from the result's parameters using the field name set on the panel
                        // tool. A name that is not found gives an empty string. DisplayText and
                        // DOC_TITLE both come from the DocTitle field.
                        foreach (var actionReturnResult in actionResult.Results)
                        {
                            var item = new AddoAttachmentListButtonTool
                            {
                                BackEndLogic = string.Empty,
                                DisplayText = actionReturnResult.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(properties.DocTitle))?.FieldValue ?? string.Empty,
                                Attachment = new Attachment
                                {
                                    LU_NAME = actionReturnResult.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(properties.LuName))?.FieldValue ?? string.Empty,
                                    KEY_REF = actionReturnResult.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(properties.FileObj))?.FieldValue ?? string.Empty,
                                    DOC_CLASS = actionReturnResult.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(properties.DocClass))?.FieldValue ?? string.Empty,
                                    DOC_NO = actionReturnResult.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(properties.DocNumber))?.FieldValue ?? string.Empty, // do not use fieldobj name to check as this may have multiple calls from differnet fieldnames
                                    DOC_SHEET = actionReturnResult.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(properties.DocSheet))?.FieldValue ?? string.Empty,
                                    DOC_REV = actionReturnResult.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(properties.DocRev))?.FieldValue ?? string.Empty,
                                    DOC_TITLE = actionReturnResult.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(properties.DocTitle))?.FieldValue ?? string.Empty,
                                    COPY_FILE_NAME = actionReturnResult.ActionParameters.FirstOrDefault(e => e.FieldName.Equals(properties.FileName))?.FieldValue ?? string.Empty
                                }
                            };
                            additionalRows.Add(item);
                        }

                        // The list is returned only when there were results. Every other path
                        // falls through to the empty list at the end.
                        return additionalRows;
                    }
                }
            }

            return new List<AddoAttachmentListButtonTool>();
        }

        /// <summary>
        /// Renders the page named by the tool's ToolName inside the expandable panel. listItem,
        /// resultNumber and currentPageItem go unchanged to SetChildElements, so the child rows
        /// bind to the same list result as the caller. Unlike the footer panel, this does not check
        /// the row's columns first.
        /// </summary>
        private List<RowItem> SetExpandablePanel(IAddoTool toolProperty, bool listItem = false, int resultNumber = 0, AddoPageItem currentPageItem = null)
        {
            var properties = (AddoExpandablePanelTool)toolProperty;
            // check if this expandable tool is another page that has child elements to be rendered
            var expandablePanel = LocalLogic.GetPage(AppBase.AppItem, properties.ToolName);
            if (expandablePanel?.Rows != null && expandablePanel.Rows.Count > 0)
            {
                // A null from SetChildElements is turned into an empty list, so callers never get
                // null.
                return SetChildElements(expandablePanel.Rows, listItem, resultNumber, currentPageItem) ?? new List<RowItem>();
            }

            return new List<RowItem>();
        }

        /// <summary>
        /// Like the expandable panel, but runs only when the row has columns. The child page is
        /// always rendered as a non-list item with result index 0.
        /// </summary>
        private List<RowItem> SetFooterPanel(AddoRowTool row, IAddoTool toolProperty, AddoPageItem currentPageItem = null)
        {
            if (row?.Columns != null && row.Columns.Count > 0)
            {
                var properties = (AddoFooterPanelTool)toolProperty;

                // check if this footer tool is another page that has child elements to be rendered
                var footerPanel = LocalLogic.GetPage(AppBase.AppItem, properties.ToolName);
                if (footerPanel != null && footerPanel.Rows != null && footerPanel.Rows.Count > 0)
                {
                    return SetChildElements(footerPanel.Rows, false, 0, currentPageItem) ?? new List<RowItem>();
                }
            }

            return new List<RowItem>();
        }

        /// <summary>
        /// Gathers rows into one list across all results and returns it, possibly empty. Nothing is
        /// added if the row has no columns or the named page lacks rows or BackEndCode.
        /// </summary>
        private async Task<List<RowItem>> SetDocBoxPanel(AddoRowTool row, IAddoTool toolProperty)
        {
            var rows = new List<RowItem>();
            if (row?.Columns != null && row.Columns.Count > 0)
            {
                var properties = (AddoDoxBoxPanelTool)toolProperty;

                // Button call back end logic for the view
                // this function will make a call to the doc box via the service.  This service will return us a list of results which we will format as a docbox path as part of doctype and filter criteria component
                var listViewPanel = LocalLogic.GetPage(AppBase.AppItem, properties.ToolName);
                if (listViewPanel?.Rows != null && !string.IsNullOrEmpty(listViewPanel.BackEndCode))
                {
                    // A request from GetActionRequest is used when one exists; otherwise a POST
                    // with no parameters is built. In both cases ActionCode and IsPageCode are set
                    // afterwards, so the page's backend code always decides the call.
                    var actionRequest = await GetActionRequest(listViewPanel.DbOption) ?? new ActionRequest
                    {
                        HttpMethod = HttpPost.POST.ToString(),
                        Parameters = new List<ActionParameter>(),
                        DbOption = listViewPanel.DbOption,
                        MediaFields = QuickAccess.GetMediaNames(Rows)
                    };
                    actionRequest.ActionCode = listViewPanel.BackEndCode;
                    actionRequest.IsPageCode = true;
                    var actionResult = await CloudClient.Instance.GetActionResponse(actionRequest);
                    if (actionResult.IsSuccess && QuickAccess.NoCloudError(Page, actionResult, skipError: true) && actionResult.Results != null)
                    {
                        // All results are shared with the Conditional branch's child view models.
                        // The TopLevel and ShowFileItem branches replace this with a copy whose
                        // Results list is empty.
                        var newAppBase = new AppBaseViewModel
                        {
                            PageItem = AppBase.PageItem,
                            AppItem = AppBase.AppItem,
                            Page = Page,
                            Results = actionResult.Results ?? new List<ActionReturnResult>()
                        };
                        foreach (var actionReturnResult in actionResult.Results)
                        {
                            // ExplorerType values with no case here add no row for any result.
                            switch (properties.ExplorerType)
                            {
                                case FolderExplorerType.Conditional:
                                    // The template is the first row of the named page holding a
                                    // FolderButton column. It is searched again for each result,
                                    // but gives the same row each time.
                                    var firstRow = listViewPanel.Rows.FirstOrDefault(c => c.Columns != null && c.Columns.Any(a => a.AddoToolType.Equals(ToolType.FolderButton.ToString())));

                                    if (firstRow != null)
                                    {
                                        // The folder data is read from the PROFILE_VALUE
                                        // parameter, matched without regard to case, and converted
                                        // to a DocBoxFolder. Results without it are skipped.
                                        var fieldObject = actionReturnResult.ActionParameters.FirstOrDefault(x => x.FieldName.Equals("PROFILE_VALUE", StringComparison.OrdinalIgnoreCase));
                                        if (!string.IsNullOrEmpty(fieldObject?.FieldValue))
                                        {
                                            var docBoxFolder = fieldObject.FieldValue.ToObject<DocBoxFolder>();
                                            if (docBoxFolder != null)
                                            {
                                                // Only folders whose parent identifier text equals
                                                // this fixed string get a row. The child view model
                                                // receives just the PROFILE_VALUE parameter, not the
                                                // result's other fields.
                                                if (docBoxFolder.ParentUniqueIdentifier.ToString().Equals("12345678-1234-1234-1234-123456789012"))
                                                {
                                                    // the conditions we need to show a tool are hard coded in the parent unique identifier. we need to query the profile value from that so next time we can use it.
                                                    var newParameters = new List<ActionParameter> { fieldObject };
                                                    var newAppBase2 = new CustomPageViewModel(AppBase.Page, newAppBase, newParameters);
                                                    var firstRowItem = SetChildElements(firstRow, newAppBase2);
                                                    if (firstRowItem != null)
                                                    {
                                                        rows.Add(firstRowItem);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    break;
                                case FolderExplorerType.TopLevel:
                                    // This reassigns the shared local, so later iterations also
                                    // use the copy with empty Results.
                                    newAppBase = new AppBaseViewModel
                                    {
                                        PageItem = AppBase.PageItem,
                                        AppItem = AppBase.AppItem,
                                        Page = Page,
                                        Results = new List<ActionReturnResult>()
                                    };

                                    var toolRow = listViewPanel.Rows.FirstOrDefault(c => c.Columns != null && c.Columns.Any(a => a.AddoToolType.Equals(ToolType.FolderButton.ToString())));
                                    if (toolRow != null)
                                    {
                                        // Each folder row gets its own view model whose parameters
                                        // are all of this result's fields.
                                        var newAppBase2 = new CustomPageViewModel(AppBase.Page, newAppBase, actionReturnResult.ActionParameters);
                                        var firstRowItem = SetChildElements(toolRow, newAppBase2);
                                        if (firstRowItem != null)
                                        {
                                            rows.Add(firstRowItem);
                                        }
                                    }
                                    break;
                                case FolderExplorerType.ShowFileItem:
                                    newAppBase = new AppBaseViewModel
                                    {
                                        PageItem = AppBase.PageItem,
                                        AppItem = AppBase.AppItem,
                                        Page = Page,
                                        Results = new List<ActionReturnResult>()
                                    };

                                    // Files use the first row holding a FileButton column instead
                                    // of a FolderButton.
                                    var fileRow = listViewPanel.Rows.FirstOrDefault(c => c.Columns != null && c.Columns.Any(a => a.AddoToolType.Equals(ToolType.FileButton.ToString())));
                                    if (fileRow != null)
                                    {
                                        var newAppBase2 = new CustomPageViewModel(AppBase.Page, newAppBase, actionReturnResult.ActionParameters);
                                        var firstRowItem = SetChildElements(fileRow, newAppBase2);
                                        // For example, if the built row's first column is flagged
                                        // SkipTool, the whole file row is dropped. A row with no
                                        // columns is dropped too.
                                        if (firstRowItem != null && firstRowItem.Columns != null && firstRowItem.Columns.Count > 0 && !firstRowItem.Columns[0].SkipTool)
                                        {
                                            // checking if the row has some items to show
                                            rows.Add(firstRowItem);
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            return rows;
        }

        /// <summary>
        /// Makes one folder row for each result whose PROFILE_VALUE folder has parentId as its
        /// parent.
        /// </summary>
        public List<RowItem> GetFolderRows(List<ActionReturnResult> results, AddoRowTool folderButton, CustomPageViewModel parentViewModel, string parentId)
        {
            var rows = new List<RowItem>();
            foreach (var result in results)
            {
                var docBoxField = result.ActionParameters.FirstOrDefault(x => x.FieldName.Equals("PROFILE_VALUE", StringComparison.OrdinalIgnoreCase));

                // The match is ordinal and case-sensitive, so parentId must equal the exact text
                // that ParentUniqueIdentifier.ToString() yields.
                if (!string.IsNullOrEmpty(docBoxField?.FieldValue))
                {
                    var docBoxFolder = docBoxField.FieldValue.ToObject<DocBoxFolder>();
                    if (docBoxFolder != null)
                    {
                        if (docBoxFolder.ParentUniqueIdentifier.ToString().Equals(parentId)) //need to convert the docmark guid id to a string to ensure the filter is working
                        {
                            // The matching field goes to AppBase.AddParameters on this view model,
                            // not a new one, before SetChildElements builds the row from the
                            // folder button.
                            AppBase.AddParameters(docBoxField);
                            var row = SetChildElements(folderButton, null, parentViewModel);
                            if (row != null)
                            {
                                rows.Add(row);
                            }
                        }
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Makes one file row per result. Each row has its own AppBase holding the full results
        /// list and that result's parameters, or an empty list when those are null.
        /// </summary>
        public List<RowItem> GetFileRows(DocBoxFolder docBoxFolder, List<ActionReturnResult> results, AddoRowTool fileButton, CustomPageViewModel parentViewModel)
        {
            var rows = new List<RowItem>();
            foreach (var actionReturnResult in results)
            {
                var newAppBase = new AppBaseViewModel
                {
                    Page = AppBase.Page,
                    PageItem = AppBase.PageItem,
                    AppItem = AppBase.AppItem,
                    Results = results,
                    Parameters = actionReturnResult.ActionParameters ?? new List<ActionParameter>() { }
                };
                // The same parameter list is given to the new view model, so the file button binds
                // to this result's values.
                var newAppBase2 = new CustomPageViewModel(AppBase.Page, newAppBase, newAppBase.Parameters);
                var child = SetChildElements(fileButton, newAppBase2, parentViewModel);
                if (child != null)
                {
                    rows.Add(child);
                }
            }

            return rows;
        }

        /// <summary>
        /// Passes the same parameter list to every column of every row, and each column picks its
        /// own value through SetBindableValue.
        /// </summary>
        private void BindValues(List<ActionParameter> parameters)
        {
            foreach (var row in Rows)
            {
                foreach (var column in row.Columns)
                {
                    column.SetBindableValue(parameters);
                }
            }
        }

        /// <summary>
        /// Binds one list result by finding the block of rows that ends at the ListView marker
        /// numbered resultNumber. Example: markers in rows 2, 5 and 9 with resultNumber 1. At row 2
        /// the counter becomes 0 with block 0..2. At row 5 it becomes 1 with block 2..5 and the
        /// loop stops, so rows 2 to 5 are bound. With resultNumber 0 and a marker in row 0, the
        /// block is 0..0 and nothing is bound. A resultNumber past the last marker uses the final
        /// block.
        /// </summary>
        private void BindListValues(int resultNumber, List<ActionParameter> parameters = null, List<ActionParameter> attachmentResults = null)
        {
            // get the current result zeroth position
            var counter = -1;
            var startCount = 0;
            var endCount = 0;
            for (var i = 0; i < Rows.Count; i++)
            {
                var listViewMarkerFound = false;
                foreach (var column in Rows[i].Columns)
                {
                    // A row with two ListView columns counts twice. The second sets both bounds to
                    // that row.
                    if (column.Type == ToolType.ListView)
                    {
                        counter++;
                        listViewMarkerFound = true;
                        startCount = endCount;
                        endCount = i;
                    }
                }

                if (listViewMarkerFound)
                {
                    if (counter == resultNumber)
                    {
                        // we have found the position so exiting
                        i = Rows.Count;
                    }
                }
            }

            if (endCount > startCount)
            {
                var parameterWithResults = parameters;
                // AppBase.Results is indexed directly, so resultNumber must be a valid index into
                // it.
                parameterWithResults = parameterWithResults.AddParameters(AppBase.Results[resultNumber]?.ActionParameters);
                // This checks the merged list, so the result's own values are bound even when
                // the caller passes null.
                if (parameterWithResults != null)
                {
                    // Attachment values are merged after the result's values.
                    parameterWithResults = parameterWithResults.AddParameterRange(attachmentResults);

                    // Both bounds are inclusive, so the marker row that closes the previous block
                    // is bound again here. The row index is passed to BindColumn.
                    for (var i = startCount; i <= endCount; i++)
                    {
                        foreach (var column in Rows[i].Columns)
                        {
                            // Columns whose custom tool has child elements have their inner
                            // columns bound in place of the outer column.
                            if(column?.CustomToolItem?.HasChildElements ?? false)
                            {
                                foreach(var item in column.CustomToolItem.ChildElements)
                                {
                                    if(item.Columns?.Count > 0)
                                    {
                                        foreach(var column2 in item.Columns)
                                        {
                                            BindColumn(column2, parameterWithResults, i);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                BindColumn(column, parameterWithResults, i);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For a page that is not a list item, binds every column in Rows with parameters. If none
        /// are given, it uses the first result's parameters. List items go to BindListValues for
        /// just their result's rows.
        /// </summary>
        private void SetSamePage(bool listItem = false, int resultNumber = 0, List<ClearTextTool> clearTextTools = null, List<ActionParameter> parameters = null, List<ActionParameter> attachmentResults = null)
        {
            if (!listItem)
            {
                // this is not a list item so need to set the page only.  Default it to the first zero result index always
                var results = parameters;
                if (results == null && AppBase.Results != null && AppBase.Results.Count > 0)
                {
                    // Attachment values are merged only when no parameters were passed. The merged
                    // list is written back into AppBase.Results[0], so the shared result keeps the
                    // attachment fields afterwards.
                    AppBase.Results[0].ActionParameters = AppBase.Results[0].ActionParameters.AddParameterRange(attachmentResults);
                    results = AppBase.Results[0].ActionParameters;
                }

                // Nothing is bound when there are no parameters and no results, or when Rows is
                // null.
                if (results != null && Rows != null)
                {
                    foreach (var row in Rows)
                    {
                        foreach (var column in row.Columns)
                        {
                            // As in BindListValues, inner child columns are bound instead of their
                            // container. Here clearTextTools is passed through to BindColumn
                            // instead of a row index.
                            if (column?.CustomToolItem?.HasChildElements ?? false)
                            {
                                foreach (var item in column.CustomToolItem.ChildElements)
                                {
                                    if (item.Columns?.Count > 0)
                                    {
                                        foreach (var column2 in item.Columns)
                                        {
                                            BindColumn(column2, results, clearTextTools);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                BindColumn(column, results, clearTextTools);
                            }
                        }
                    }
                }
            }
            else
            {
                // if list item, bind only the rows for the specific result number.
                BindListValues(resultNumber, parameters, attachmentResults);
            }
        }
    }
}
