/*
 * Renders a tool's list panel. The click handler redraws the cached page of the list, or shows an
 * optional no-records label when there are no pages. SetListPanel clears the tool's children,
 * loads one PageGrid's content into the shared CustomListPanel, re-adds it and shows or hides the
 * page footer. PageCache.CurrentIndex picks which grid is shown and is then overwritten with that
 * grid's CurrentPageIndex.
 */
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls.CustomControls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Controls
{
    public partial class CustomTool : StackLayout
    {
        private async void ListPanel_Clicked(object sender, EventArgs e)
        {
            if(CustomListPanel?.ListPages?.Count > 0)
            {
                // Redraws only when the cached index points at an existing page, and otherwise
                // changes nothing; passing false keeps the current scroll position.
                if (CustomListPanel.ListPages.Count > ViewModel.AppBase.PageCache.CurrentIndex)
                {
                    await SetListPanel(CustomListPanel.ListPages, ViewModel.AppBase.PageCache.CurrentIndex, (WelralinListPanelTool)ToolProperties, false);
                }
            }
            else
            {
                if(CustomListPanel?.ShowRecordsMessage == true)
                {
                    Children.Add(new ThemeLabel
                    {
                        Text = CustomListPanel.NoRecordsMessage ?? string.Empty
                    });
                }

                // With no pages, the top text is cleared and the page title is restored.
                ViewModel.AppBase.TopText = string.Empty;
                ViewModel.Page.SetTopText(ViewModel.AppBase.PageTitle);
            }
        }

        private async Task SetListPanel(List<PageGrid> pageGrids, int currentIndex, WelralinListPanelTool properties, bool scrollToTop = true)
        {
            ViewModel.IsLoading = true;

            Children.Clear();
            
            // An out-of-range index leaves the tool empty, because its children were already
            // cleared, but loading still ends below.
            if (pageGrids?.Count > currentIndex)
            {
                // Reuses the existing panel so it persists across redraws.
                CustomListPanel = CustomListPanel ?? new ListPanel();
                CustomListPanel.ActivePageIndex = currentIndex;

                var pageGrid = pageGrids[currentIndex]; 

                ViewModel.AppBase.PageCache.CurrentIndex = pageGrid.CurrentPageIndex;

                var listPanel = CustomListPanel;

                listPanel.Content = await pageGrid.CustomPageViewModel.ListContent(pageGrid, properties.ChooseMultipleRows);

                Children.Add(CustomListPanel);

                // A null footer means no paging controls, and footer visibility is kept the same
                // on both view models.
                var footer = SetPageIndexPanel(pageGrids, properties, pageGrid.CurrentPageIndex, pageGrid.PageSize);

                if (footer != null)
                {
                    ViewModel.Page.MainViewModel.IsFooterVisible = true;

                    ViewModel.Page.AddFooter(footer);

                    ViewModel.IsFooterVisible = true;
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
    }
}
