/*
 * Builds a page's visible content inside a StackLayout from the rows held by a
 * CustomPageViewModel, showing fallback labels when access is denied, loading fails or there is
 * nothing to show. The constructor and RefreshPage each create a view model and then call
 * AddLayers, which queues the actual layout work onto the main thread. List pages show one
 * PageGrid at a time through SetListPanel. SetPageIndexPanel builds the paging footer whose
 * buttons call SetListPanel again. The methods share ViewModel.AppBase: PageCache.CurrentIndex
 * remembers which grid is shown, and TopText holds the header caption.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Telbera.Common.Code;
using Telbera.Common.Controls;
using Telbera.Common.Extensions;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WebApi = Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud.ActionRequest;
using ThemeLabel = Telbera.MobileAction.Controls.ThemeLabel;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomPage : StackLayout
    {
        #region Properties

        public CustomPageViewModel ViewModel { get; protected set; }

        #endregion

        public CustomPage(MasterDetailMainPage page, AppBaseViewModel appBase, bool isListPage = false, CustomPageViewModel parentViewModel = null)
        {
            try
            {
                // The AutomationId comes from the page name and is assigned before the XAML is
                // loaded.
                AutomationId = appBase.PageItem.AddoPageName;

                InitializeComponent();

                // Stores this view on the shared appBase before the view model is built from it.
                appBase.CustomPageItem = this;

                // The final argument is true here, while RefreshPage passes false when it rebuilds
                // the view model.
                ViewModel = new CustomPageViewModel(page, appBase, appBase.Parameters, true);
                BindingContext = ViewModel;

                // The footer starts hidden; SetListPanel turns it back on only when
                // SetPageIndexPanel returns a paging grid.
                ViewModel.Page.MainViewModel.IsFooterVisible = false;

                // AddLayers only queues its work and returns at once, so the tracking call below
                // runs before any rows are added.
                AddLayers(isListPage, true, parentViewModel);

                CrashesService.TrackInfo(appName: appBase.AppItem.AddoAppName, pageName: appBase.PageItem.AddoPageName);
            }
            catch (Exception ex)
            {
                // A constructor cannot await, so the alert is started without waiting for it to
                // close.
                CrashesService.TrackInfo(ex, appName: appBase.AppItem.AddoAppName, pageName: appBase.PageItem.AddoPageName, isError: true);
                page.DisplayAlert(Properties.Resources.Error, Properties.Resources.PageLoadFail, Properties.Resources.Cancel);
            }
        }


        #region Methods

        /// <summary>
        /// runSQlLoader and parentViewModel are only passed on to SetRows; isListPage chooses
        /// between showing one PageGrid and laying out every row.
        /// </summary>
        private void AddLayers(bool isListPage = false, bool runSQlLoader = true, CustomPageViewModel parentViewModel = null)
        {
            // The lambda is async and runs later on the main thread, so an exception inside it is
            // not caught by the try blocks in the constructor or RefreshPage.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                ViewModel.Page.MainViewModel.IsPageLoading = true;

                // When access is denied, SetRows is never called and only the label is shown.
                if (ViewModel.AppBase.PageItem.IsAccessDenied)
                {
                    Children.Add(new ThemeLabel { Text = Properties.Resources.AccessDenied, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16 });
                }
                else if (await ViewModel.SetRows(runSQlLoader, parentViewModel))
                {
                    // Clearing first lets a refresh replace the rows from the previous load
                    // instead of appending to them.
                    Children.Clear();

                    Functions.FixUwpFocus(this);

                    if (isListPage)
                    {
                        if (ViewModel.ListPages?.Count > 0)
                        {
                            // The cached CurrentIndex is used only while it still points inside
                            // ListPages. For example, with 3 list pages and a cached index of 3,
                            // the plain rows are shown instead.
                            if (ViewModel.ListPages?.Count > ViewModel.AppBase.PageCache.CurrentIndex)
                            {
                                await SetListPanel(ViewModel.ListPages, ViewModel.AppBase.PageCache.CurrentIndex, false);
                            }
                            else
                            {
                                // ToArray iterates over a snapshot of Rows, so the loop works from
                                // a copy rather than the live list.
                                foreach (var row in ViewModel.Rows.ToArray())
                                {
                                    if (!row.IsHiddenTool)
                                    {
                                        Children.Add(row);
                                    }

                                    // Visibility is set on every row, including hidden tools that
                                    // were never added to Children.
                                    row.IsVisible = row.IsRowVisible;
                                }
                            }
                        }
                        else
                        {
                            // With no list pages, the record-range caption is cleared and only the
                            // page title is shown.
                            ViewModel.AppBase.TopText = string.Empty;
                            ViewModel.Page.SetTopText(ViewModel.AppBase.PageTitle);

                            Children.Add(new ThemeLabel { Text = Properties.Resources.NoRecordsAvailable, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16 });
                        }
                    }
                    else
                    {
                        if (ViewModel?.Rows.Count > 0)
                        {
                            foreach (var row in ViewModel.Rows.ToArray())
                            {
                                if (!row.IsHiddenTool)
                                {
                                    // For a footer panel tool, only its first column is added,
                                    // pushed to the bottom by EndAndExpand, and each child row's
                                    // first column is stretched across the width.
                                    if (row.IsFooterPanelTool)
                                    {
                                        if (row != null && row.Columns.Count > 0 && row.Columns[0].CustomToolItem.HasChildElements)
                                        {
                                            row.Columns[0].VerticalOptions = LayoutOptions.EndAndExpand;

                                            foreach (var childRow in row.Columns[0].CustomToolItem.ChildElements.ToArray())
                                            {
                                                childRow.Columns[0].HorizontalOptions = LayoutOptions.FillAndExpand;
                                            }

                                            Children.Add(row.Columns[0]);
                                        }
                                    }
                                    else
                                    {
                                        if (row != null && row.Columns.Count > 0)
                                        {
                                            var customToolItem = row.Columns[0].CustomToolItem;

                                            // A scrollable list view gets its first list page
                                            // loaded before its row is added.
                                            if (customToolItem?.Type == ToolType.ScrollableListView)
                                            {
                                                row.Columns[0].SetFirstListPage();
                                            }
                                        }
                                        Children.Add(row);
                                    }
                                }
                                // Hidden rows also reach this point. Every row is launched in
                                // turn, and each launch is awaited before the next row is handled.
                                row.IsVisible = row.IsRowVisible;
                                await ViewModel.LaunchTools(row);
                            }
                        }
                        else
                        {
                            Children.Add(new ThemeLabel { Text = Properties.Resources.BlankPage, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16 });
                        }
                    }
                }
                else
                {
                    // SetRows returning false means the rows could not be loaded, so only a
                    // failure label is shown.
                    Children.Add(new ThemeLabel { Text = Properties.Resources.PageLoadFail, VerticalTextAlignment = TextAlignment.Center, HorizontalTextAlignment = TextAlignment.Center, FontSize = 16 });
                }

                // The loading flag is cleared on every branch, including the access-denied branch
                // and the failure branch.
                ViewModel.Page.MainViewModel.IsPageLoading = false;

                // A select-all state kept in the view model is passed back to the header after the
                // rows exist.
                if (ViewModel.IsSelectAllVisible && ViewModel.IsSelectAll)
                {
                    ViewModel.AppBase.Page.MainViewModel.HeaderViewModel.SetSelectAll(ViewModel.IsSelectAll, true);
                }
            });
        }

        public async Task RefreshPage(MasterDetailMainPage page, AppBaseViewModel appBase, bool isListPage = false, bool refreshPrevious = false)
        {
            try
            {
                // Only pages with back-end code fetch records first. A POST page action is sent
                // with the page parameters, or an empty list when there are none, and the appBase
                // it returns replaces the one passed in.
                if (!string.IsNullOrEmpty(appBase.PageItem.BackEndCode))
                {
                    var actionRequest = new WebApi
                    {
                        ActionCode = appBase.PageItem.BackEndCode,
                        IsPageCode = true,
                        HttpMethod = HttpPost.POST.ToString(),
                        Parameters = appBase.Parameters ?? new System.Collections.Generic.List<ActionParameter>(),
                        DbOption = appBase.PageItem.DbOption
                    };
                    appBase = await ViewModel.SetAppBaseRecords(actionRequest, appBase);
                }

                // AddLayers is called here with its default runSQlLoader of true and no parent
                // view model.
                ViewModel = new CustomPageViewModel(page, appBase, appBase.Parameters, false);
                AddLayers(isListPage);

                CrashesService.TrackInfo(appName: appBase.AppItem.AddoAppName, pageName: appBase.PageItem.AddoPageName);
            }
            catch (Exception ex)
            {
                CrashesService.TrackInfo(ex, appName: appBase.AppItem.AddoAppName, pageName: appBase.PageItem.AddoPageName, isError: true);
                await page.DisplayAlert(Properties.Resources.Error, Properties.Resources.PageLoadFail, Properties.Resources.Cancel);
            }
        }

        /// <summary>
        /// Shows the PageGrid at currentIndex as the whole content of this view and rebuilds the
        /// paging footer around it.
        /// </summary>
        private async Task SetListPanel(System.Collections.Generic.List<PageGrid> pageGrids, int currentIndex, bool scrollToTop = true)
        {
            ViewModel.IsLoading = true;

            // Children are cleared even when currentIndex is out of range, which leaves the view
            // empty.
            Children.Clear();

            if (pageGrids?.Count > currentIndex)
            {
                var selectedGrid = pageGrids[currentIndex];
                // The cache takes the grid's own CurrentPageIndex rather than the currentIndex
                // argument.
                ViewModel.AppBase.PageCache.CurrentIndex = selectedGrid.CurrentPageIndex;

                // The list content is produced by the selected grid's own view model, not by this
                // view's ViewModel.
                Children.Add(await selectedGrid.CustomPageViewModel.ListContent(selectedGrid, false));
                // SetPageIndexPanel returns null when there is at most one grid, and the footer is
                // then hidden.
                var footer = SetPageIndexPanel(pageGrids, selectedGrid.CurrentPageIndex, selectedGrid.PageSize);

                if (footer != null)
                {
                    ViewModel.IsFooterVisible = true;
                    ViewModel.Page.MainViewModel.IsFooterVisible = true;
                    ViewModel.Page.AddFooter(footer);
                }
                else
                {
                    ViewModel.IsFooterVisible = false;
                    ViewModel.Page.MainViewModel.IsFooterVisible = false;
                }

                if (scrollToTop)
                {
                    ViewModel.Page.ScrollToTop();
                }
            }

            ViewModel.IsLoading = false;
        }
        #endregion

        /// <summary>
        /// Builds a one-row footer with at most incrementer page buttons around currentIndex, plus
        /// back and forward arrows that move to the neighbouring window of pages. It also writes
        /// the record-range caption.
        /// </summary>
        public Grid SetPageIndexPanel(System.Collections.Generic.List<PageGrid> pageGrids, int currentIndex = 0, int pageSize = 10)
        {
            if (pageGrids?.Count > 1 && pageGrids.Count >= currentIndex)
            {
                var startIndex = 0;

                // incrementer is the number of page buttons per window, read from the MaxIndex
                // page property. It falls back to 5 when that property is missing, zero or
                // negative.
                var incrementer = ViewModel.AppBase.PageItem?.PagePropeties?.MaxIndex != null ? ViewModel.AppBase.PageItem.PagePropeties.MaxIndex.PropertyValue.ToInt() : 5;
                incrementer = incrementer > 0 ? incrementer : 5;

                // The number of windows is the grid count divided by incrementer, rounded up. For
                // example, 12 grids with incrementer 5 give 12/5 = 2, and since 2*5 < 12 the count
                // becomes 3.
                var maxCount = incrementer > 0 ? pageGrids.Count / incrementer : 0;
                maxCount = maxCount * incrementer >= pageGrids.Count ? maxCount : maxCount + 1;

                if (maxCount > 0)
                {
                    // Finds the window that contains currentIndex: with incrementer 5 and
                    // currentIndex 7, i = 1 matches, so startIndex is 5.
                    for (int i = 0; i < maxCount; i++)
                    {
                        if (i * incrementer <= currentIndex && (i + 1) * incrementer > currentIndex)
                        {
                            startIndex = i * incrementer;
                            break;
                        }
                    }
                }

                var selectedGrid = pageGrids[currentIndex];

                var footerRow = new Grid();
                footerRow.SetDynamicResource(VisualElement.BackgroundColorProperty, "FooterBackgroundColor");
                footerRow.RowDefinitions.Add(new RowDefinition { Height = new GridLength(38) });

                // maxPage is the exclusive end of the window, capped at the grid count. For 12
                // grids, startIndex 5 gives 10, and startIndex 10 gives 15 capped to 12.
                var maxPage = startIndex + incrementer;
                maxPage = pageGrids.Count > maxPage ? maxPage : pageGrids.Count;

                var pointer = startIndex - incrementer;
                var preStartIndex = 0;

                pointer = pointer >= 0 ? pointer : 0;
                // The back arrow goes to the last page of the previous window, so startIndex 5
                // leads to page 4.
                preStartIndex = startIndex > 0 ? startIndex - 1 : 0;

                // The caption shows which records are in view, for example currentIndex 2 with
                // pageSize 10 gives 21-30, and the upper bound is capped at RecordCount (25 gives
                // 21-25).
                var lowerCount = (currentIndex * pageSize) + 1;
                var upperCount = lowerCount + pageSize - 1;

                upperCount = upperCount < selectedGrid.RecordCount ? upperCount : selectedGrid.RecordCount;

                ViewModel.AppBase.TopText = $"{ViewModel.AppBase.PageItem.AddoPageTitle}\r\n ({lowerCount}-{upperCount} {Properties.Resources.Of} {selectedGrid.RecordCount})";
                ViewModel.Page.SetTopText(ViewModel.AppBase.TopText);

                // Column 0 holds the back arrow, or an empty spacer when not all grids fit in one
                // window. Otherwise columnIndex starts at -1 so the first page button lands in
                // column 0.
                var columnIndex = 0;

                if (startIndex > 0)
                {
                    var buttonFirst = new Button { Text = "⇦" };
                    buttonFirst.SetDynamicResource(Button.TextColorProperty, "FooterButtonTextColor");
                    buttonFirst.SetDynamicResource(VisualElement.BackgroundColorProperty, "FooterButtonBackgroundColor");
                    buttonFirst.Command = new Command(async () =>
                    {
                        await SetListPanel(pageGrids, preStartIndex);
                    });
                    footerRow.Children.Add(buttonFirst, columnIndex, 0);
                }
                else if (incrementer < pageGrids.Count)
                {
                    footerRow.Children.Add(new StackLayout(), columnIndex, 0);
                }
                else
                {
                    columnIndex = -1;
                }

                var i2 = 0;
                var button = new Button();
                for (var i = startIndex; i < maxPage; i++)
                {
                    // currentPage is copied inside the loop because a C# for-loop variable is
                    // shared across iterations; each button's command therefore keeps its own
                    // index instead of the final value.
                    var currentPage = i;
                    columnIndex++;

                    footerRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                    button = new Button();
                    button.SetDynamicResource(Button.TextColorProperty, "FooterButtonTextColor");
                    button.SetDynamicResource(VisualElement.BackgroundColorProperty, "FooterButtonBackgroundColor");
                    button.Text = pageGrids[i].PageName;

                    //Disable button if in the same page
                    if (pageGrids[i].CurrentPageIndex == currentIndex)
                    {
                        // On iOS the current page's button stays enabled but takes the disabled
                        // text colour and has no command; on other platforms it is simply
                        // disabled.
                        if (Device.RuntimePlatform == "iOS")
                        {
                            button.IsEnabled = true;
                            button.SetDynamicResource(Button.TextColorProperty, "DisabledButtonTextColor");
                        }
                        else
                        {
                            button.IsEnabled = false;
                        }
                    }
                    else
                    {
                        button.Command = new Command(async () =>
                        {
                            await SetListPanel(pageGrids, currentPage);
                        });
                    }

                    footerRow.Children.Add(button, columnIndex, 0);
                    i2++;
                }

                // Moves past the last page button so that the forward arrow goes in the next
                // column.
                columnIndex++;

                // The forward arrow appears only when grids remain past this window and opens the
                // first page of the next window, for example page 10 when the window is 5-9.
                if (pageGrids.Count > maxPage)
                {
                    footerRow.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    var buttonLast = new Button { Text = "⇨" };
                    buttonLast.SetDynamicResource(Button.TextColorProperty, "FooterButtonTextColor");
                    buttonLast.SetDynamicResource(VisualElement.BackgroundColorProperty, "FooterButtonBackgroundColor");
                    buttonLast.Command = new Command(async () =>
                    {
                        await SetListPanel(pageGrids, maxPage);
                    });
                    footerRow.Children.Add(buttonLast, columnIndex, 0);
                }

                return footerRow;
            }
            // This is reached when there is at most one grid. The caption covers every result, but
            // SetTopText is given ViewModel.Title rather than TopText, and the null return makes
            // SetListPanel hide the footer.
            ViewModel.AppBase.TopText = $"{ViewModel.AppBase.PageItem.AddoPageTitle}\r\n (1-{ViewModel.AppBase.Results.Count} {Properties.Resources.Of} {ViewModel.AppBase.Results.Count})";
            ViewModel.Page.SetTopText(ViewModel.Title);

            return null;
        }
    }
}
