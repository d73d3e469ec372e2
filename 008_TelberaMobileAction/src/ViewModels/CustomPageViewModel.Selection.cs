/*
 * Keeps the multi-select state of a list panel in step with its pages and with the buttons that
 * act on the selection. SetSelectAll sets the select-all flag on every page of the list panel
 * named by SelectAllTool. When setValue is true, it also ticks or clears the first-column checkbox
 * of each multi-option row, then recounts. CountSelections counts ticked rows on the active page
 * only. It then enables or disables each button bound to that panel against its threshold, and
 * refreshes the selection label and header toolbar.
 */
#region

using System.Linq;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Properties;
#endregion

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        /// <summary>
        /// When SelectAllTool or its ListPanelName is null or empty, only IsSelectAll changes and
        /// no recount happens. When setValue is false, checkboxes are left untouched and the state
        /// is passed on to the header's SetSelectAll with setValue false.
        /// </summary>
        public void SetSelectAll(bool select, bool setValue = true)
        {
            IsSelectAll = select;
            if (!string.IsNullOrEmpty(SelectAllTool?.ListPanelName))
            {
                var pages = GetToolFromRows(SelectAllTool.ListPanelName, ToolType.ListPanel)?.CustomListPanel
                    ?.ListPages;
                if (pages?.Count > 0)
                {
                    foreach (var pageGrid in pages)
                    {
                        pageGrid.IsSelectAll = select;
                        if (pageGrid?.CustomPageViewModel?.Rows != null && setValue)
                        {
                            foreach (var row in pageGrid.CustomPageViewModel.Rows)
                            {
                                // Only multi-option rows are changed, and their checkbox is taken
                                // to be the first column.
                                if (row.IsMultiOption)
                                {
                                    row.Columns[0].CustomToolItem.ToolBooleanValue = select;
                                }
                            }
                        }
                    }
                }

                if (!setValue)
                {
                    AppBase.Page.MainViewModel.HeaderViewModel.SetSelectAll(select, false);
                }

                // Recounting after the flags change keeps the label and button enablement in line
                // with the new selection.
                CountSelections();
            }
        }

        /// <summary>
        /// Does nothing unless IsCountable; only the first list panel row in Rows is used.
        /// </summary>
        public void CountSelections()
        {
            if (IsCountable)
            {
                int selectedCount = 0;
                var listPanelRow = Rows.FirstOrDefault(e => e.IsListPanel);
                if (listPanelRow != null)
                {
                    CustomTool listPanelTool = listPanelRow.ListPanel;
                    // Only the page at ActivePageIndex is counted, so ticks on other pages add
                    // nothing to selectedCount.
                    if (listPanelTool?.CustomListPanel?.ListPages?.Count > 0 && listPanelTool.CustomListPanel
                            .ListPages[listPanelTool.CustomListPanel.ActivePageIndex].CustomPageViewModel?.Rows != null)
                    {
                        foreach (RowItem row in listPanelTool.CustomListPanel
                            .ListPages[listPanelTool.CustomListPanel.ActivePageIndex].CustomPageViewModel?.Rows)
                        {
                            if (row != null && row.IsMultiOption)
                            {
                                if (row.Columns?.Count > 0 && row.Columns[0].CustomToolItem != null &&
                                    row.Columns[0].CustomToolItem.ToolBooleanValue)
                                {
                                    selectedCount++;
                                }
                            }
                        }

                    }

                    foreach (var row in Rows)
                    {
                        if (row.Columns?.Count > 0)
                        {
                            foreach (CustomTool btn in row.Columns)
                            {
                                if (btn?.CustomToolItem != null)
                                {
                                    // A button is governed here only if it executes multiple times
                                    // and its ExecutionPanel equals the list panel's ToolId; other
                                    // buttons keep their state.
                                    if (btn.CustomToolItem.ExecuteMultiTimes &&
                                        !string.IsNullOrEmpty(btn.CustomToolItem.ExecutionPanel))
                                    {
                                        if (btn.CustomToolItem.ExecutionPanel.Equals(listPanelTool.CustomToolItem
                                            .ToolId))
                                        {
                                            // With EnableButtonAt 2, one tick gives 1 < 2 and the
                                            // button is disabled, while a second tick enables it;
                                            // EnableButtonAt 0 enables it even with nothing
                                            // selected.
                                            if (selectedCount >= btn.CustomToolItem.EnableButtonAt)
                                            {
                                                btn.CustomToolItem.IsEnable = true;
                                            }
                                            else
                                            {
                                                btn.CustomToolItem.IsEnable = false;
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }

                // Set even when no list panel row exists, in which case it shows a count of 0.
                SelectAllText = string.Format("{0} {1}", selectedCount, Resources.Selected);
                AppBase?.Page?.MainViewModel?.HeaderViewModel?.RefreshToolbar(null);
            }
        }
    }
}
