/*
 * Builds the list-page rows of a custom page from grid results and loads the rows of expandable
 * panels. SetValues walks each result against the page's row templates and adds a row per
 * template, then an optional checkbox row and a divider. When a panel's page has back-end code,
 * SetExpandablePanelList fetches that page's results and builds its rows in a separate view model;
 * otherwise SetExpandablePanel builds them locally. SetTool sets a search box's picker bindings,
 * then runs its action. Rows, AppBase and ParentViewModel are state shared with the rest of the
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Controls.CustomControls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        public async void SetTool(CustomTool tool)
        {
            // The cast throws if ToolProperties holds some other tool type; a null value skips the
            // method.
            AddoSearchBox2Tool item = (AddoSearchBox2Tool)tool.ToolProperties;
            if (item != null)
            {
                // Finds the picker item whose Value matches the tool's value (or the empty string
                // when none is set) and takes its Key. It then picks the binding item whose
                // BindingText equals that key, ignoring case, and passes its BindingValues on;
                // when nothing matches, null is passed.
                SetPickerBindingValue(item.SearchResultBindingTools, tool.CustomToolItem?.PickerBindingItems?.Safe()
                    .FirstOrDefault(e => e.BindingText.Equals(tool.CustomToolItem.PickerItems.Where(i => i.Value == (tool.CustomToolItem?.ToolValue ?? string.Empty))
                        .Select(i => i.Key).FirstOrDefault(), StringComparison.OrdinalIgnoreCase))?.BindingValues);
                // Runs after the bindings are set, so the action can use the updated values.
                await ActionCommand(tool, null, false, dbOption: item.DbOption);
            }
        }

        public async Task<List<RowItem>> SetExpandablePanelList(IAddoTool toolProperty)
        {
            // The panel's ToolName names the page whose rows fill the panel; the page is shown as
            // a popup.
            AddoPageItem pageItem = LocalLogic.GetPage(AppBase.AppItem, ((AddoExpandablePanelTool)toolProperty).ToolName);
            pageItem.AddoPageType = PageType.Popup;

            AppBaseViewModel appBaseViewModel = new AppBaseViewModel()
            {
                PageItem = pageItem,
                AppItem = this.AppBase.AppItem,
                Page = this.Page,
            };
            // Carries the current page's previous parameters into the child, or an empty list when
            // there are none.
            appBaseViewModel.PreviousParameters = this.AppBase.PreviousParameters ?? new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();

            if (!string.IsNullOrEmpty(pageItem.BackEndCode))
            {
                this.IsLoading = true;
                ActionRequest actionRequest = new ActionRequest()
                {
                    ActionCode = pageItem.BackEndCode,
                    IsPageCode = true,
                    HttpMethod = HttpPost.GET.ToString(),
                    Parameters = new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>(),
                    DbOption = pageItem.DbOption,
                    MediaFields = QuickAccess.GetMediaNames(Rows),
                };

                // The request body comes from GetActionRequest. When that returns null, the
                // request goes out with no parameters.
                ActionRequest actionParameter = await GetActionRequest();
                actionRequest.Parameters = actionParameter != null ? actionParameter.Parameters : new List<Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>();

                // Allows up to 20 retries. IsLoading is cleared after the call returns, whatever
                // the outcome.
                ActionResponse actionResponse = await CloudClient.Instance.GetActionResponse(actionRequest, totalRetries: 20);
                this.IsLoading = false;
                // Results are kept only when the call succeeds and no cloud error is reported.
                // Errors are skipped here rather than shown.
                if (actionResponse.IsSuccess && QuickAccess.NoCloudError(Page, actionResponse, skipError: true))
                {
                    appBaseViewModel.Results = actionResponse.Results ?? new List<ActionReturnResult>();
                    appBaseViewModel.Parameters = new List<ActionParameter>();
                }
            }

            // Covers both a failed fetch and a successful but empty one. In either case the child
            // falls back to the current page's results.
            if (appBaseViewModel.Results.Count == 0)
            {
                appBaseViewModel.Results = this.AppBase.Results;
            }

            var vm = new CustomPageViewModel(AppBase.Page, appBaseViewModel);
            // The rows are built by a separate view model, so the child page does not touch this
            // instance's Rows.
            await vm.SetRows(true, null, false, 0, true);
            StackLayout stacklayout = new StackLayout();

            if (vm.Rows.Count > 0)
            {
                foreach (var e in vm.Rows)
                {
                    if (!e.IsHiddenTool)
                    {
                        stacklayout.Children.Add(e);
                    }
                }

                // Returns the child view model's own Rows list. An empty child yields a new empty
                // list.
                return vm.Rows;
            }

            return new List<RowItem>();
        }

        public async Task SetValues(PageGrid pageGrid, bool isChooseMultiple)
        {
            // Makes sure Rows exists, so the count checks and Add calls below never see null.
            Rows = Rows ?? new List<RowItem>();

            // Nothing is built unless the grid has results and the page defines row templates.
            // ParentViewModel is still told to recount in that case.
            if (pageGrid?.Results?.Count > 0 && AppBase?.PageItem?.Rows?.Count > 0)
            {
                // An already-built list is only updated, never rebuilt. Only select-all is applied
                // here, so clearing select-all leaves the checkboxes as they are.
                if (Rows?.Count > 0)
                {
                    foreach (RowItem row in Rows)
                    {
                        if (row != null && (row.IsMultiOption && pageGrid.IsSelectAll))
                        {
                            if (row.Columns?.Count > 0)
                            {
                                // Multi-option rows keep their checkbox in the first column.
                                row.Columns[0].CustomToolItem.ToolBooleanValue = pageGrid.IsSelectAll;
                            }
                        }
                    }
                }
                else
                {
                    // cnt is the zero-based index of the current result and is passed to each row
                    // it produces. It ends equal to the number of results.
                    int cnt = 0;
                    foreach (ActionReturnResult result in pageGrid.Results)
                    {
                        foreach (AddoRowTool addoRowTool in AppBase.PageItem.Rows)
                        {
                            // Overwritten for every result, so after the loop AppBase.Parameters
                            // holds the last result's parameters.
                            AppBase.Parameters = result?.ActionParameters;

                            var row = new RowItem()
                            {
                                ViewModel = this,
                            };

                            row.RowParameters = result?.ActionParameters;

                            if (Controls.CustomControls.CustomToolSupport.IsAnExpandablePanel(addoRowTool)
                                && addoRowTool?.Columns?.Count > 0)
                            {
                                AddoColumnTool tool = addoRowTool.Columns[0];
                                IAddoTool toolProperty = RowItem.GetToolProperties(ToolType.ExpandablePanel, tool.AddoToolProperty);

                                AddoExpandablePanelTool properties = (AddoExpandablePanelTool)toolProperty;
                                AddoPageItem item = LocalLogic.GetPage(AppBase.AppItem, properties.ToolName);

                                // A panel page with back-end code triggers a cloud call for each
                                // result and each such template.
                                if (!string.IsNullOrEmpty(item.BackEndCode))
                                {
                                    List<RowItem> childRow = await SetExpandablePanelList(toolProperty);
                                    ChildItem childItem = new ChildItem()
                                    {
                                        Children = childRow,
                                        HideChildElements = false,
                                    };

                                    row.SetColumns(addoRowTool, childItem, true, cnt);
                                }
                                else
                                {
                                    List<RowItem> childRow = SetExpandablePanel(toolProperty, true, cnt, item);
                                    ChildItem childItem = new ChildItem()
                                    {
                                        Children = childRow,
                                        HideChildElements = false,
                                    };

                                    row.SetColumns(addoRowTool, childItem, true, cnt);
                                }
                            }
                            else
                            {
                                row.SetColumns(addoRowTool, null, true, cnt);
                            }

                            // Example: 3 results, 2 templates and isChooseMultiple true give 2 + 1
                            // checkbox + 1 divider = 4 rows per result, so 12 rows in total, with
                            // cnt at 3.
                            Rows.Add(row);
                            row = null;
                        }

                        if (isChooseMultiple)
                        {
                            var multiselect = new RowItem()
                            {
                                ViewModel = this,
                                RowParameters = new List<ActionParameter>(),
                            };

                            var checkboxTool = new AddoColumnTool(ToolType.CheckBox);
                            // The checkbox starts in the grid's select-all state. YesNo holds the
                            // bool's text, "True" or "False".
                            checkboxTool.AddoToolProperty = JsonConvert.SerializeObject(new AddoCheckBoxTool() { YesNo = pageGrid.IsSelectAll.ToString() });

                            var addoRowTool = new AddoRowTool
                            {
                                Columns = new List<AddoColumnTool>
                                {
                                        checkboxTool,
                                },
                            };

                            multiselect.SetColumns(addoRowTool, null, true, cnt);
                            Rows.Add(multiselect);
                        }

                        var row1 = new RowItem()
                        {
                            ViewModel = this,
                            RowParameters = new List<ActionParameter>()
                        };

                        var addoRowTool2 = new AddoRowTool
                        {
                            Columns = new List<AddoColumnTool>()
                            {
                                new AddoColumnTool(ToolType.Divider),
                            },
                        };

                        // A divider closes each result's group of rows.
                        row1.SetColumns(addoRowTool2, null, true, cnt);
                        Rows.Add(row1);

                        cnt++;
                    }

                    // Both calls receive the total number of results built.
                    ChangeToolFormatsListPage(cnt);
                    SetAnsweredCount(cnt);
                }
            }

            if (ParentViewModel != null)
            {
                // Runs on every path, including when nothing was built, so the parent's selection
                // count stays in step.
                ParentViewModel.CountSelections();
            }
        }
    }
}
