/*
 * Builds this view model's displayable content from the current page definition in AppBase, in one
 * of two ways chosen by the page type. Form-style pages are turned into a list of RowItem objects,
 * one per defined row, where each column is routed to a panel-specific async builder whose output
 * is wrapped in a ChildItem and handed to RowItem.SetColumn. List pages instead slice
 * AppBase.Results into fixed-size pages, giving each page its own child CustomPageViewModel backed
 * by a child AppBaseViewModel that holds just that slice. Success and failure are both reported
 * through CrashesService, and any exception ends in an error alert and a false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Controls.CustomControls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Xamarin.Essentials;
using Newtonsoft.Json;
using Xamarin.Forms.Internals;
using Telbera.MobileAction.Properties;
using ZXing;
using Telbera.MobileAction.Extensions;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Plugin.ContactService.Shared;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<Object>
    {
        /// <summary>
        /// listItem and resultNumber are passed unchanged to every SetColumn call, and
        /// parenetViewModel becomes ParentViewModel on each built row. runSQlLoader and
        /// setPageItems gate the SQL loader and the per-page item loading at the end of their
        /// branches.
        /// </summary>
        public async Task<bool> InitWithResults(bool listItem, int resultNumber, CustomPageViewModel parenetViewModel, bool runSQlLoader, bool setPageItems, bool showBarcode = false)
        {
            string functionName = string.Empty;
            string logCode = string.Empty;

            try
            {
                // Rows is replaced with a fresh list on every call, so rows from an earlier call
                // are dropped, and list pages finish with Rows left empty.
                IsListPage = listItem;
                RowNumber = resultNumber;
                Rows = new List<RowItem>();

                // When the page defines no rows, neither branch runs: the method still logs and
                // returns true, with Rows empty and ListPages untouched, even for a list page.
                if (AppBase?.PageItem?.Rows?.Count > 0)
                {
                    if (AppBase.PageItem.AddoPageType != PageType.ListPage)
                    {
                        foreach (var rowTool in AppBase.PageItem.Rows)
                        {
                            if (rowTool.Columns?.Count > 0)
                            {
                                // Rows whose Columns is null or empty are skipped, so they produce
                                // no RowItem at all.
                                RowItem rowItem = new RowItem() { ViewModel = this, ParentViewModel = parenetViewModel };

                                foreach (var columnTool in rowTool.Columns)
                                {
                                    // Only a row with exactly two columns is marked double; three
                                    // columns gives false. The value is the same on each pass of
                                    // the loop.
                                    rowItem.IsDoubleColumns = rowTool.Columns.Count == 2;
                                    rowItem.IsRowItem = true;

                                    // The first matching branch wins. Most checks look at the
                                    // whole row through CustomToolSupport, while the detail-panel
                                    // check reads this column's own tool type.
                                    if (CustomToolSupport.IsAListPanel(rowTool))
                                    {
                                        // If the list-panel builder returns null, the ChildItem
                                        // simply gets null ListPages.
                                        var result = await SetListPanel(rowTool, RowItem.GetToolProperties(ToolType.ListPanel, columnTool.AddoToolProperty));

                                        ChildItem childItem = new ChildItem()
                                        {
                                            Children = new List<RowItem>(),
                                            HideChildElements = true,
                                            ListPages = result?.ListPages,
                                        };

                                        rowItem.SetColumn(columnTool, childItem, listItem, resultNumber);
                                    }
                                    else if (columnTool.AddoToolType.ToEnum<ToolType>() == ToolType.DetailPanel)
                                    {
                                        var result = await SetDetailPanel(rowTool, RowItem.GetToolProperties(ToolType.DetailPanel, columnTool.AddoToolProperty));

                                        ChildItem childItem = new ChildItem()
                                        {
                                            Children = result,
                                            HideChildElements = true,
                                        };

                                        rowItem.SetColumn(columnTool, childItem, listItem, resultNumber);
                                    }
                                    else if (CustomToolSupport.IsAnAutoFillPanel(rowTool))
                                    {
                                        // GetToolProperties turns the column's stored property
                                        // data into the typed tool object for the given ToolType
                                        // before the builder runs.
                                        IAddoTool autoFillPanel = RowItem.GetToolProperties(ToolType.AutoFillPanel, columnTool.AddoToolProperty);

                                        var result = await SetAutoFillPanel(rowTool, autoFillPanel);

                                        ChildItem childItem = new ChildItem()
                                        {
                                            Children = result,
                                        };

                                        rowItem.SetColumn(columnTool, childItem, listItem, resultNumber);
                                    }
                                    else if (CustomToolSupport.IsAnAttachmentPanel(rowTool))
                                    {
                                        IAddoTool attachmentPanel = RowItem.GetToolProperties(ToolType.AttachmentPanel, columnTool.AddoToolProperty);

                                        var result = await SetAttachmentPanel(rowTool, attachmentPanel);
                                        // Attachments are kept on the row's AttachmentTool rather
                                        // than in a ChildItem, which is why SetColumn receives
                                        // null here.
                                        rowItem.AttachmentTool = result;
                                        rowItem.SetColumn(columnTool, null, listItem, resultNumber);
                                    }
                                    else if (CustomToolSupport.IsAnExpandablePanel(rowTool))
                                    {
                                        IAddoTool expandableTool = RowItem.GetToolProperties(ToolType.ExpandablePanel, columnTool.AddoToolProperty);
                                        // A direct cast, so a property object of another type
                                        // throws InvalidCastException; the catch block then turns
                                        // that into a false result.
                                        AddoExpandablePanelTool expandablePanel = (AddoExpandablePanelTool)expandableTool;

                                        // The page named by the panel decides how it is built.
                                        // With BackEndCode its items are loaded asynchronously;
                                        // otherwise they are built synchronously from the page,
                                        // which may be null here.
                                        var page = LocalLogic.GetPage(AppBase.AppItem, expandablePanel.ToolName);

                                        if (!string.IsNullOrEmpty(page?.BackEndCode))
                                        {
                                            var expandableItems = await SetExpandablePanelList(expandableTool);
                                            ChildItem childItem = new ChildItem() { Children = expandableItems };
                                            rowItem.SetColumn(columnTool, childItem, listItem, resultNumber);
                                        }
                                        else //normal expander item
                                        {
                                            var expandableItems = SetExpandablePanel(expandableTool, listItem, resultNumber, page);

                                            ChildItem childItem = new ChildItem() { Children = expandableItems };
                                            rowItem.SetColumn(columnTool, childItem, listItem, resultNumber);
                                        }
                                    }
                                    else if (CustomToolSupport.IsADocBoxPanel(rowTool))
                                    {
                                        IAddoTool docBoxPanel = RowItem.GetToolProperties(ToolType.DocBoxPanel, columnTool.AddoToolProperty);

                                        var docBoxItems = await SetDocBoxPanel(rowTool, docBoxPanel);

                                        ChildItem childItem = new ChildItem()
                                        {
                                            Children = docBoxItems,
                                            HideChildElements = true
                                        };
                                        rowItem.SetColumn(columnTool, childItem, listItem, resultNumber);
                                    }
                                    else if (CustomToolSupport.IsFooterPanel(rowTool))
                                    {
                                        var footerTool = RowItem.GetToolProperties(ToolType.FooterPanel, columnTool.AddoToolProperty);

                                        AddoFooterPanelTool panel = (AddoFooterPanelTool)footerTool;

                                        var footerPage = LocalLogic.GetPage(AppBase.AppItem, panel.ToolName);
                                        if (footerPage == null)
                                        {
                                            // Skips only this column. The row is still laid out
                                            // and added, just without a footer column.
                                            continue;
                                        }

                                        var footerItems = SetFooterPanel(rowTool, footerTool, footerPage);

                                        ChildItem childItem = new ChildItem()
                                        {
                                            Children = footerItems,
                                        };

                                        rowItem.SetColumn(columnTool, childItem, listItem, resultNumber);
                                    }
                                    else if (CustomToolSupport.IsFileExplorerPanel(rowTool))
                                    {
                                        IAddoTool explorerPanel = RowItem.GetToolProperties(ToolType.FileExplorerPanel, columnTool.AddoToolProperty);

                                        var result = await SetFileExplorerPanel(rowTool, explorerPanel);

                                        ChildItem childItem = new ChildItem()
                                        {
                                            Children = result,
                                            HideChildElements = true
                                        };

                                        rowItem.SetColumn(columnTool, childItem, listItem, resultNumber);
                                    }
                                    else
                                    {
                                        rowItem.SetColumn(columnTool, null, listItem, resultNumber);
                                    }
                                }

                                // Layout and visibility are fixed only after every column has been
                                // set, because IsRowVisible depends on the finished row.
                                rowItem.SetGrid();
                                rowItem.IsVisible = rowItem.IsRowVisible;
                                Rows.Add(rowItem);
                            }
                        }

                        // Formatting and the answered count run once, after all rows exist, so
                        // that they can see every tool.
                        ChangeToolFormats(true, false);
                        SetAnsweredCount(false);

                        // The SQL loader is awaited last, so it works on the fully built rows.
                        if (runSQlLoader)
                            await this.SetSqlLoader();
                    }
                    else
                    {
                        // List-page mode: the page cache is flagged, and ListPages is rebuilt from
                        // scratch.
                        AppBase.PageCache.IsListPage = true;
                        ListPages = new List<PageGrid>();

                        if (AppBase.Results?.Count > 0)
                        {
                            // A missing, zero or negative PageSize means all results go on one
                            // page. For example, PageSize 0 with 25 results gives a pageSize of 25
                            // and a single page.
                            var pageSize = AppBase.PageItem?.PagePropeties?.PageSize?.PropertyValue.ToInt() ?? 0;
                            pageSize = pageSize <= 0 ? AppBase.Results.Count : pageSize;

                            // Results.Count is above zero in this branch, so pageSize is always
                            // positive at this point.
                            if (pageSize > 0)
                            {
                                // Integer division rounds down. For example, 25 results with a
                                // page size of 10 gives 2.
                                var pages = AppBase.Results.Count / pageSize; //get the page amount

                                // Rounds up to a ceiling: 2 * 10 = 20 is less than 25, so pages
                                // becomes 3. For 20 results it stays at 2.
                                pages = (AppBase.Results.Count > (pages * pageSize)) ? pages + 1 : pages;

                                var startPosition = 0;

                                for (int i = 0; i < pages; i++)
                                {
                                    var pageName = (i + 1).ToString();

                                    var tempPageSize = pageSize;

                                    // Each page starts at i * pageSize. The last page takes
                                    // whatever remains: for 25 results and size 10, page index 2
                                    // starts at 20 and takes 5, so GetRange never reads past the
                                    // end.
                                    startPosition = (i * pageSize);

                                    if (i == (pages - 1)) //last page
                                    {
                                        tempPageSize = AppBase.Results.Count - startPosition;
                                    }

                                    // Guards GetRange against an empty slice.
                                    if (tempPageSize > 0)
                                    {
                                        var results = AppBase.Results.GetRange(startPosition, tempPageSize);

                                        // Each page gets its own child AppBaseViewModel that
                                        // shares the page and app definitions but holds only its
                                        // slice of results. ParentAppBase links it back to this
                                        // one, and PreviousParameters falls back to an empty list
                                        // so the child never holds null.
                                        AppBaseViewModel appBaseViewModel = new AppBaseViewModel()
                                        {
                                            PageItem = AppBase.PageItem,
                                            AppItem = AppBase.AppItem,
                                            Page = this.Page,
                                            PreviousParameters = AppBase.PreviousParameters ?? new List<ActionParameter>(),
                                            ParentAppBase = AppBase,
                                            IsChildElement = true,
                                            CustomPageItem = AppBase.CustomPageItem,
                                            Results = results
                                        };

                                        // CurrentPageIndex is zero-based while PageName is
                                        // one-based text ("1", "2", …). RecordCount is the total
                                        // across all pages, not the size of this slice.
                                        ListPages.Add(new PageGrid()
                                        {
                                            CurrentPageIndex = i,
                                            PageName = pageName,
                                            Results = results,
                                            RecordCount = AppBase.Results.Count,
                                            PageSize = pageSize,
                                            CustomPageViewModel = new CustomPageViewModel(AppBase.Page, appBaseViewModel),
                                        });
                                    }
                                }

                                if (setPageItems)
                                {
                                    //only set the page items when the page with listing is loaded
                                    if (ListPages != null)
                                    {
                                        foreach (var listPage in ListPages)
                                        {
                                            // Pages are filled one after another, each awaited
                                            // before the next starts.
                                            await SetPageItems(listPage);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // AppBase.AppItem and PageItem may still be null here, so their names are read
                // with null-conditional access, as in the catch block below.
                Common.Code.CrashesService.TrackInfo(null, null, AppBase?.AppItem?.AddoAppName, AppBase?.PageItem?.AddoPageName, functionName, logCode.ToString());

                // Reached only when every builder finished without throwing.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the builders above ends up here. Rows may already be partly
                // filled at this point, because rows are added as they are built.
                Common.Code.CrashesService.TrackInfo(ex, null, AppBase?.AppItem?.AddoAppName, AppBase?.PageItem?.AddoPageName, functionName, logCode.ToString(), true);
                // The alert is awaited, so the false result comes back only after the user
                // dismisses the dialog.
                await ((Page)Page).DisplayAlert(Properties.Resources.Error, Properties.Resources.PageLoadFail, Properties.Resources.Cancel);

                return false;
            }
        }
    }
}
