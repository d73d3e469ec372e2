/*
 * Builds the view model behind a configurable page from an AppBaseViewModel that describes it,
 * merges the app's system data into the page parameters, and turns row tool definitions into
 * RowItem views. Nested tools get child view models. List panels may run back-end code, then split
 * the results into fixed-size pages, each with an untracked CustomPageViewModel whose
 * ParentViewModel is this one. Detail and auto-fill panels may call a back end and return rows
 * directly. Rendering a list page walks the PageGrid.NextPage chain, setting values on each page's
 * view model, then lays out the visible rows in a StackLayout, while SetFocus and LaunchTools act
 * on rows already built.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Controls.CustomControls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Views;
using Microsoft.EntityFrameworkCore.Internal;
using CloudClient = Telbera.MobileAction.Code.CloudClient;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        #region Properties

        public CustomPageViewModel ViewModel;
        private string _pageLoadingText;
        private string _recognizedCode;

        public string PageLoadingText
        {
            get
            {
                return _pageLoadingText;
            }
            set
            {
                // Raises the change notification only when the text actually changes, so assigning
                // the same value again does not refresh bindings.
                if (_pageLoadingText != value)
                {
                    _pageLoadingText = value;
                    OnPropertyChanged("PageLoadingText");
                }
            }
        }

        public override string Title
        {
            get
            {
                // Translated on every read from the title held by AppBase, so AppBase must be set
                // before the title is bound.
                return QuickAccess.GetTranslatedText(AppBase.PageTitle.SafeTrim());
            }
        }

        public override string Help
        {
            get
            {
                // Read through AppBase.PageItem, so both must be set before the help text is
                // shown.
                return QuickAccess.GetTranslatedText(AppBase.PageItem.AddoPageHelp.SafeTrim());
            }
        }

        /// <summary>
        /// Source of the page definition, parameters, results and system data; most methods here
        /// read it, and the constructor sets it only when a non-null value is passed.
        /// </summary>
        public AppBaseViewModel AppBase { get; set; }

        /// <summary>
        /// Set on the per-page view models that SetListPanel creates, pointing back to the view
        /// model that owns the list panel.
        /// </summary>
        public CustomPageViewModel ParentViewModel { get; set; }
        /// <summary>
        /// Rows built for this page; SetFocus and RefreshPageItems walk them, and back-end requests
        /// take their media field names from them.
        /// </summary>
        public List<RowItem> Rows { get; set; } = new List<RowItem>();

        public List<PageGrid> ListPages { get; set; } = new List<PageGrid>();

        public WelralinPageItem PageItem { get; set; }

        public bool IsDocBoxIconVisible { get; set; }

        public bool IsApproveIconVisible { get; set; }

        public bool IsSelectAllVisible { get; set; }

        public ToolItem DocBoxTool { get; set; }

        public ToolItem ApprovalTool { get; set; }

        public ToolItem CheckListTool { get; set; }

        public ToolItem SelectAllTool { get; set; }

        public List<ActionParameter> DocBoxColumnParameters { get; set; }

        public List<ActionParameter> ApprovalColumnParameters { get; set; }

        public List<ActionParameter> CheckListColumnParameters { get; set; }

        public List<ActionParameter> SelectAllParameters { get; set; }

        public bool IsSelectAll { get; set; }

        public string SelectAllText { get; set; }

        public bool IsCountable { get; set; }

        public bool IsListPage { get; set; }

        public int RowNumber { get; set; }

        public List<FormattingStatusItem> FormattingStatusList { get; set; }

        public bool IsFooterVisible { get; set; }

        #endregion Properties

        #region PageCode

        /// <summary>
        /// System data is merged into AppBase.Parameters in CommonInit before the given parameters
        /// are handed to SetParamenters. The list and detail panels pass isTrackable false, so
        /// their child view models are not registered with NavigationManager.
        /// </summary>
        public CustomPageViewModel(MasterDetailMainPage page, AppBaseViewModel appBase,
            List<ActionParameter> parameters = null, bool isTrackable = true) : base(page)
        {
            CommonInit(appBase, isTrackable);
            appBase.SetParamenters(parameters);
        }

        private void CommonInit(AppBaseViewModel appBase, bool isTrackable)
        {
            // A null appBase skips both the assignment and the system-data merge.
            if (appBase != null)
            {
                AppBase = appBase;
                SystemData();
            }

            // Tracking reads AppBase.PageItem, so a trackable page needs a non-null appBase.
            if (isTrackable)
            {
                NavigationManager.Instance.TrackPageItem(AppBase.PageItem, this);
            }
        }

        /// <summary>
        /// Opens the QR code window for each scanner column in the row whose tool is marked
        /// LaunchOnPageLoad. Each window is awaited before the next column is checked. A null row,
        /// or one without columns, does nothing.
        /// </summary>
        public async Task LaunchTools(RowItem row)
        {
            if (row?.Columns?.Count > 0)
            {
                foreach (var item in row.Columns)
                {
                    if (item.Type == ToolType.WelralinScanner)
                    {
                        var tool = item.ToolProperties as WelralinScannerTool;
                        if (tool.LaunchOnPageLoad)
                        {
                            await ShowQrCodeWindow(item.CustomToolItem, tool.ActionStatus);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With no list given, this adds each system-data field missing from AppBase.Parameters,
        /// creating that list on the first entry if it is null, and returns a new empty list rather
        /// than AppBase.Parameters. With a list given, it adds the missing fields to that list and
        /// returns it. Names match case-insensitively, so an existing "userid" parameter keeps its
        /// value over a system field "UserId".
        /// </summary>
        private List<ActionParameter> SystemData(List<ActionParameter> parameters = null)
        {
            foreach (var systemData in AppBase.SystemData)
            {
                if (parameters == null)
                {
                    AppBase.Parameters = AppBase.Parameters ?? new List<ActionParameter>();
                    if (!AppBase.Parameters.Any(i => i.FieldName.Equals(systemData.FieldName, StringComparison.OrdinalIgnoreCase)))
                    {
                        AppBase.AddParameters(new ActionParameter { FieldName = systemData.FieldName, FieldValue = systemData.FieldValue, InOut = systemData.InOut });
                    }
                }
                else if (!parameters.Any(i => i.FieldName.Equals(systemData.FieldName, StringComparison.OrdinalIgnoreCase)))
                {
                    parameters.Add(new ActionParameter { FieldName = systemData.FieldName, FieldValue = systemData.FieldValue, InOut = systemData.InOut });
                }
            }
            return parameters ?? new List<ActionParameter>();
        }

        /// <summary>
        /// Does the same merge as SystemData but always into the list it returns. A given list is
        /// changed in place, and a new one is made when it is null. Existing parameters win over
        /// system data that has the same case-insensitive name.
        /// </summary>
        private List<ActionParameter> GetSystemData(List<ActionParameter> exsiting)
        {
            var parameters = exsiting ?? new List<ActionParameter>();
            foreach (var systemData in AppBase.SystemData)
            {
                if (!parameters.Any(i => i.FieldName.Equals(systemData.FieldName, StringComparison.OrdinalIgnoreCase)))
                {
                    parameters.Add(new ActionParameter { FieldName = systemData.FieldName, FieldValue = systemData.FieldValue, InOut = systemData.InOut });
                }
            }

            // Every parameter is rewritten here, including ones passed in. A null or empty
            // FieldValue becomes an empty string, and each value then goes through a regex replace
            // on backslash-n sequences.
            parameters.ForEach(x => x.FieldValue = Regex.Replace((string.IsNullOrEmpty(x.FieldValue) ? "" : x.FieldValue), "\\\\n", "\\n"));
            return parameters;
        }

        /// <summary>
        /// Public entry that forwards to InitWithResults with its arguments reordered; the detail
        /// panel calls it with runSQlLoader true to build the child's rows.
        /// </summary>
        public async Task<bool> SetRows(bool runSQlLoader = true, CustomPageViewModel parenetViewModel = null, bool listItem = false, int resultNumber = 0, bool setPageItems = false)
        {
            return await InitWithResults(listItem, resultNumber, parenetViewModel, runSQlLoader, setPageItems);
        }

        /// <summary>
        /// Builds one RowItem per row tool, all owned by this view model. A null list gives an
        /// empty list. The list-item flag, result number and page item pass through to SetColumns
        /// unchanged.
        /// </summary>
        private List<RowItem> SetChildElements(List<WelralinRowTool> rowTools, bool listItem = false, int resultNumber = 0, WelralinPageItem currentPageItem = null)
        {
            var rows = new List<RowItem>();
            if (rowTools != null)
            {
                foreach (var rowTool in rowTools)
                {
                    var row = new RowItem
                    {
                        ViewModel = this
                    };
                    row.SetColumns(rowTool, null, listItem, resultNumber, currentPageItem);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// Walks every column of every row and calls SetToolFocus for each text box, search box,
        /// date picker, multi-select search bar, number box, second search box or email-recipient
        /// tool flagged IsFocus. Every flagged tool gets the call, in row then column order, and
        /// other tool types are ignored.
        /// </summary>
        public void SetFocus()
        {
            if (Rows != null)
            {
                foreach (var row in Rows)
                {
                    if (row.Columns != null)
                    {
                        foreach (var tool in row.Columns)
                        {
                            if (tool.Type == ToolType.WelralinTextBox)
                            {
                                // The cast is chosen by Type, so ToolProperties must be the tool
                                // class that matches that type.
                                var prop = tool.ToolProperties as WelralinTextBoxTool;
                                if (prop.IsFocus)
                                {
                                    SetToolFocus(prop.ToolName);
                                }
                            }

                            if (tool.Type == ToolType.WelralinSearchBox)
                            {
                                var prop = tool.ToolProperties as WelralinSearchBoxTool;
                                if (prop.IsFocus)
                                {
                                    SetToolFocus(prop.ToolName);
                                }
                            }

                            if (tool.Type == ToolType.WelralinDatePicker)
                            {
                                var prop = tool.ToolProperties as WelralinDatePickerTool;
                                if (prop.IsFocus)
                                {
                                    SetToolFocus(prop.ToolName);
                                }
                            }

                            if (tool.Type == ToolType.WelralinMultiSelectSearchBar)
                            {
                                var prop = tool.ToolProperties as WelralinSearchBarTool;
                                if (prop.IsFocus)
                                {
                                    SetToolFocus(prop.ToolName);
                                }
                            }

                            if (tool.Type == ToolType.WelralinNumberBox)
                            {
                                var prop = tool.ToolProperties as WelralinNumberBoxTool;
                                if (prop.IsFocus)
                                {
                                    SetToolFocus(prop.ToolName);
                                }
                            }

                            if (tool.Type == ToolType.WelralinSearchBox2)
                            {
                                var prop = tool.ToolProperties as WelralinSearchBox2Tool;
                                if (prop.IsFocus)
                                {
                                    SetToolFocus(prop.ToolName);
                                }
                            }

                            if (tool.Type == ToolType.WelralinEmailSendTo)
                            {
                                var prop = tool.ToolProperties as WelralinEmailSendToTool;
                                if (prop.IsFocus)
                                {
                                    SetToolFocus(prop.ToolName);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null row tool. With a child view model, the row belongs to the child
        /// and its parent falls back to this view model. Without one, the row belongs to this view
        /// model and its parent is whatever was passed, possibly null.
        /// </summary>
        private RowItem SetChildElements(WelralinRowTool rowTool, CustomPageViewModel childModel = null, CustomPageViewModel parentModel = null)
        {
            var row = new RowItem();
            if (rowTool != null)
            {
                if (childModel != null)
                {
                    row.ViewModel = childModel;
                    row.ParentViewModel = parentModel ?? this;
                }
                else
                {
                    row.ViewModel = this;
                    row.ParentViewModel = parentModel;
                }
                row.SetColumns(rowTool);
            }
            else
            {
                return null;
            }
            return row;
        }

        /// <summary>
        /// Looks up the page named by the list panel tool and marks it as a list page that honours
        /// the tool's multiple-row choice. When the page has back-end code, that code is run to get
        /// the results to show. The results are then cut into PageGrid entries. An empty ListPanel
        /// comes back when the row has no columns, the page is not found or there are no results.
        /// </summary>
        private async Task<ListPanel> SetListPanel(WelralinRowTool row, IWelralinTool toolProperty)
        {
            var listPanel = new ListPanel
            {
                ListPages = new List<PageGrid>()
            };
            if (row?.Columns != null && row.Columns.Count > 0)
            {
                var properties = toolProperty as WelralinListPanelTool;
                var listPage = LocalLogic.GetPage(AppBase.AppItem, properties.ToolName);

                if (listPage != null)
                {
                    listPage.AddoPageType = Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.PageType.ListPage;
                    listPage.MultipleOption = properties.ChooseMultipleRows;

                    // Holds the full result set used for paging; each page later gets a separate
                    // AppBaseViewModel holding only its slice.
                    var appBase = new AppBaseViewModel
                    {
                        PageItem = listPage,
                        AppItem = AppBase.AppItem,
                        Page = Page,
                        CustomPageItem = AppBase.CustomPageItem,
                        ParentAppBase = AppBase,
                        IsChildElement = true,
                        PreviousParameters = AppBase.PreviousParameters ?? new List<ActionParameter>(),
                    };

                    if (!string.IsNullOrEmpty(listPage.BackEndCode))
                    {
                        var actionResult = new ActionRequest
                        {
                            ActionCode = listPage.BackEndCode,
                            IsPageCode = true,
                            HttpMethod = HttpPost.ExecuteAction.ToString(),
                            Parameters = new List<ActionParameter>(),
                            DbOption = listPage.DbOption,
                            MediaFields = QuickAccess.GetMediaNames(Rows)
                        };

                        // The empty parameter list set above is replaced by the parameters of this
                        // page's own action request, or by an empty list when that request is
                        // null.
                        var masterActionRequest = await GetActionRequest();
                        actionResult.Parameters = masterActionRequest != null ? masterActionRequest.Parameters : new List<ActionParameter>();

                        var actionResponse = await CloudClient.Instance.GetActionResponse(actionResult, 20);
                        // On a cloud error, Results is not taken from the response.
                        if (QuickAccess.NoCloudError(Page, actionResponse, false))
                        {
                            appBase.Results = actionResponse.Results ?? new List<ActionReturnResult>();
                            appBase.Parameters = new List<ActionParameter>();
                        }
                    }

                    if (appBase.Results?.Count > 0)
                    {
                        // A MaxPageSize of 0 or 1 means a single page holding everything.
                        // Otherwise the count is divided and rounded up: 23 results with size 10
                        // give 23/10 = 2, and 23 > 20 adds one, so 3 pages.
                        var pageSize = properties.MaxPageSize;
                        var numberOfPages = 1;
                        if (pageSize > 1)
                        {
                            numberOfPages = pageSize > 0 ? appBase.Results.Count / pageSize : 1;
                            numberOfPages = appBase.Results.Count > (numberOfPages * pageSize) ? numberOfPages + 1 : numberOfPages;
                        }

                        var skip = 0;
                        for (int i = 0; i < numberOfPages; i++)
                        {
                            var pageName = (i + 1).ToString();
                            var take = pageSize;
                            skip = (i * pageSize);
                            // The last page takes whatever remains. In the 23-with-size-10 case,
                            // skip is 20 and take is 3. With a single page, skip is 0 and take is
                            // the whole count.
                            if (i == numberOfPages - 1)
                            {
                                take = appBase.Results.Count - skip;
                            }

                            if (take > 0)
                            {
                                // GetRange gives a new list holding the slice, shared by this
                                // page's AppBase and its PageGrid.
                                var results = appBase.Results.GetRange(skip, take);
                                var listPageAppBase = new AppBaseViewModel
                                {
                                    PageItem = listPage,
                                    AppItem = AppBase.AppItem,
                                    Page = Page,
                                    PreviousParameters = AppBase.PreviousParameters ?? new List<ActionParameter>(),
                                    CustomPageItem = AppBase.CustomPageItem,
                                    ParentAppBase = AppBase,
                                    IsChildElement = true,
                                    Results = results
                                };

                                // RecordCount is the total across all pages, not the slice size.
                                // Each page view model is untracked and points back to this one
                                // through ParentViewModel.
                                listPanel.ListPages.Add(new PageGrid
                                {
                                    CurrentPageIndex = i,
                                    PageName = pageName,
                                    Results = results,
                                    RecordCount = appBase.Results.Count,
                                    PageSize = pageSize,
                                    CustomPageViewModel = new CustomPageViewModel(AppBase.Page, listPageAppBase, null, false)
                                    {
                                        ParentViewModel = this
                                    }
                                });
                            }
                        }
                    }
                }
            }
            return listPanel;
        }
        /// <summary>
        /// Chooses between the multiple-row grid and the plain refresh; either way, a new
        /// StackLayout is built for the given page.
        /// </summary>
        public async Task<StackLayout> ListContent(PageGrid pageGrid, bool isMultiOptionSelected)
        {
            if (isMultiOptionSelected)
            {
                return await GetMultipleRowChooseGrid(pageGrid);
            }
            else
            {
                return await RefreshPageItems(pageGrid, false);
            }
        }
        /// <summary>
        /// Values are set first through SetNextPage, and then the page's non-hidden rows are added
        /// to a new layout with 10 units of side padding. A null pageGrid yields an empty layout,
        /// though SetSqlLoader still runs.
        /// </summary>
        public async Task<StackLayout> RefreshPageItems(PageGrid pageGrid, bool isChooseMultiple)
        {
            await SetNextPage(pageGrid, isChooseMultiple);
            var listPanelLayout = new StackLayout() { Padding = new Thickness(10, 0, 10, 0) };
            if (pageGrid != null)
            {
                foreach (var row in pageGrid.CustomPageViewModel.Rows.Where(e => !e.IsHiddenTool))
                {
                    listPanelLayout.Children.Add(row);
                }
            }
            return listPanelLayout;
        }

        /// <summary>
        /// For a grid that shows checkbox cells and whose select-all pass has not run, the page is
        /// first rendered with IsChekcBoxCell switched off and that layout discarded. The flag is
        /// then restored, and a second render is returned. IsSelectAllRun takes the page view
        /// model's IsSelectAll, so when that is false the extra pass repeats on the next call.
        /// </summary>
        public async Task<StackLayout> GetMultipleRowChooseGrid(PageGrid pageGrid)
        {
            var listPanelLayout = new StackLayout() { Padding = new Thickness(10, 0, 10, 0) };
            if (pageGrid != null && (!pageGrid.IsSelectAllRun) && pageGrid.IsChekcBoxCell)
            {
                pageGrid.IsSelectAllRun = pageGrid.CustomPageViewModel.IsSelectAll;
                pageGrid.IsChekcBoxCell = false;
                await RefreshPageItems(pageGrid, true);
                pageGrid.IsChekcBoxCell = true;
            }

            return await RefreshPageItems(pageGrid, true);
        }

        /// <summary>
        /// Sets values on the page's view model and, through SetPageItems, on each page linked by
        /// NextPage. It then runs SetSqlLoader with false and 0 on this view model.
        /// </summary>
        public async Task SetNextPage(PageGrid pageGrid, bool isChooseMultiple)
        {
            await SetPageItems(pageGrid, isChooseMultiple);
            await SetSqlLoader(false, 0);
        }

        private async Task SetPageItems(PageGrid pageGrid, bool isChooseMultiple = false)
        {
            if (pageGrid == null)
            {
                return;
            }
            else
            {
                // Recurses through the page's own view model into the next page, so every page
                // along the NextPage chain is filled. The chain must end in null for this to stop.
                // Each view model on the way runs SetSqlLoader once the pages after it are done.
                await pageGrid.CustomPageViewModel.SetValues(pageGrid, isChooseMultiple);
                await pageGrid.CustomPageViewModel.SetNextPage(pageGrid.NextPage, isChooseMultiple);
            }
        }

        /// <summary>
        /// Builds the rows of the detail page named by the tool through an untracked child view
        /// model. With back-end code, the parameters come from the first returned result. Without
        /// it, this view model's parameter list is reused as the same object when it is not null.
        /// Returns an empty list when the row has no columns or the page is not found.
        /// </summary>
        private async Task<List<RowItem>> SetDetailPanel(WelralinRowTool row, IWelralinTool toolProperty)
        {
            if (row?.Columns != null && row.Columns.Count > 0)
            {
                var properties = toolProperty as WelralinDetailPanel;
                var detailPage = LocalLogic.GetPage(AppBase.AppItem, properties.ToolName);

                if (detailPage != null)
                {
                    detailPage.AddoPageType = Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.PageType.DetailPage;
                    var appBase = new AppBaseViewModel
                    {
                        PageItem = detailPage,
                        AppItem = AppBase.AppItem,
                        Page = Page,
                        PreviousParameters = AppBase.PreviousParameters ?? new List<ActionParameter>(),
                        Results = new List<ActionReturnResult>()
                    };

                    if (!string.IsNullOrEmpty(detailPage.BackEndCode))
                    {
                        var actionResult = new ActionRequest
                        {
                            ActionCode = detailPage.BackEndCode,
                            IsPageCode = true,
                            HttpMethod = HttpPost.ExecuteAction.ToString(),
                            Parameters = new List<ActionParameter>(),
                            DbOption = detailPage.DbOption,
                            MediaFields = QuickAccess.GetMediaNames(Rows)

                        };

                        var masterActionRequest = await GetActionRequest();
                        actionResult.Parameters = masterActionRequest != null ? masterActionRequest.Parameters : new List<ActionParameter>();

                        var actionResponse = await CloudClient.Instance.GetActionResponse(actionResult, 20);
                        // When the call fails or returns no results, appBase.Parameters is not
                        // assigned from the response, and the child view model is still built
                        // below.
                        if (actionResponse.IsSuccess && QuickAccess.NoCloudError(Page, actionResponse, false))
                        {
                            if (actionResponse.Results?.Count > 0)
                            {
                                appBase.Parameters = actionResponse.Results[0].ActionParameters;
                            }
                        }
                    }
                    else
                    {
                        appBase.Parameters = AppBase.Parameters ?? new List<ActionParameter>();
                    }

                    // The chosen parameters go to the child's constructor, which hands them to
                    // SetParamenters; SetRows(true) then builds the child's rows with the SQL
                    // loader run.
                    var detailViewPanel = new CustomPageViewModel(AppBase.Page, appBase, appBase.Parameters, false);
                    await detailViewPanel.SetRows(true);
                    return detailViewPanel.Rows ?? new List<RowItem>();
                }
            }
            return new List<RowItem>();
        }

        /// <summary>
        /// Runs the auto-fill tool's back-end logic and turns each returned result into a generated
        /// row owned by this view model. No back-end logic, no columns or no results give an empty
        /// list.
        /// </summary>
        private async Task<List<RowItem>> SetAutoFillPanel(WelralinRowTool row, IWelralinTool toolProperty)
        {
            if (row?.Columns != null && row.Columns.Count > 0)
            {
                var properties = toolProperty as WelralinAutoFillePanelTool;

                if (!string.IsNullOrEmpty(properties.BackEndLogic))
                {
                    // Unlike the list and detail panels, IsPageCode is false here, and the request
                    // carries the AppBase.Parameters list object itself rather than the page's
                    // action request parameters.
                    var actionResult = new ActionRequest
                    {
                        ActionCode = properties.BackEndLogic,
                        IsPageCode = false,
                        HttpMethod = HttpPost.ExecuteAction.ToString(),
                        Parameters = AppBase.Parameters ?? new List<ActionParameter>(),
                        DbOption = properties.DbOption,
                        MediaFields = QuickAccess.GetMediaNames(Rows)
                    };

                    var actionResponse = await CloudClient.Instance.GetActionResponse(actionResult, 20);
                    // A failed call still falls through; its Results are checked for null below
                    // and give no rows when missing.
                    if (actionResponse.IsSuccess && QuickAccess.NoCloudError(Page, actionResponse, false))
                    {
                        actionResponse.Results = actionResponse.Results ?? new List<ActionReturnResult>();
                    }

                    var newRows = new List<WelralinRowTool>();
                    if (actionResponse.Results != null && actionResponse.Results.Count > 0)
                    {
                        // questionId counts results from 1, so the third result is passed as 3
                        // alongside the tool's own QuestionId. Results for which GetAutoFillRow
                        // returns null are skipped but still use up a number.
                        var questionId = 0;
                        foreach (var result in actionResponse.Results)
                        {
                            questionId++;
                            var newRow = QuickAccess.GetAutoFillRow(properties, result, properties.ToolName, properties.DisplayText, properties.ToolElementType, properties.QuestionId, questionId);
                            if (newRow != null)
                            {
                                newRows.Add(newRow);
                            }
                        }
                        return SetChildElements(newRows) ?? new List<RowItem>();
                    }
                }
            }
            return new List<RowItem>();
        }
        #endregion Page Code
    }
}
