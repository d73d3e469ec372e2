/*
 * Builds a tile grid that lists a document box folder's subfolders first and then its files. The
 * constructor creates and binds its own view model before calling SetRows, because SetRows asks
 * that view model to build the folder and file tiles. SetRows reads the page set up under the
 * panel's tool name, picks the hook and icon row templates, and places every tile in the grid row
 * by row.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.DocBox;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FolderPage : StackLayout
    {
        /// <summary>
        /// Set once in the constructor and also used as the binding context.
        /// </summary>
        public CustomPageViewModel ViewModel { get; protected set; }

        public FolderPage(MasterDetailMainPage page, AppBaseViewModel appBase, CustomPageViewModel parentModel,
            DocBoxFolder docBoxFolder, AddoDoxBoxPanelTool docBoxPanel, List<ActionReturnResult> documentResults)
        {
            InitializeComponent();
            ViewModel = new CustomPageViewModel(page, appBase, appBase.Parameters, true);
            BindingContext = ViewModel;
            SetRows(appBase, parentModel, docBoxFolder, docBoxPanel, documentResults);
        }

        private void SetRows(AppBaseViewModel appBase, CustomPageViewModel parentModel,
            DocBoxFolder docBoxFolder, AddoDoxBoxPanelTool docBoxPanel, List<ActionReturnResult> documentResults)
        {
            // No tiles are added unless the parent model has rows, so the page stays empty.
            if (parentModel?.AppBase?.PageItem?.Rows != null && parentModel.Rows.Count > 0)
            {
                var pageItem = LocalLogic.GetPage(appBase.AppItem, docBoxPanel.ToolName);
                
                if (pageItem?.Rows != null)
                {
                    // If no row has a hook column, an empty row object is used instead of null.
                    var hookRow = pageItem.Rows.FirstOrDefault(c => c.Columns != null 
                                && c.Columns.Any(a => a.AddoToolType.Equals(ToolType.DocBoxHook.ToString())))
                                ?? new DataModels.LocalEntity.AddoRowTool();
                    // Unlike the hook row, this stays null when no icon column exists.
                    var rowItem = pageItem.Rows.FirstOrDefault(c => c.Columns != null
                                && c.Columns.Any(a => a.AddoToolType.Equals(ToolType.DocBoxIcon.ToString())));
                    // Null results become empty lists, so the merge below always has lists to add.
                    var folderRows = ViewModel.GetFolderRows(appBase.Results, hookRow, parentModel, 
                                     docBoxFolder.UniqueIdentifier.ToString()) ?? new List<RowItem>();
                    var filesRows = ViewModel.GetFileRows(docBoxFolder, documentResults, rowItem, parentModel) ?? new List<RowItem>();
                    var allRows = new List<RowItem>();
                    allRows.AddRange(folderRows);
                    allRows.AddRange(filesRows);
                    // Uses 4 columns when the panel gives zero or less. The row count rounds up:
                    // 10 tiles in 4 columns gives 10 / 4 = 2, plus 1 for the remainder, so 3 rows.
                    var maxColumns = docBoxPanel.ExplorerColumns > 0 ? docBoxPanel.ExplorerColumns : 4;
                    var maxRows = allRows.Count / maxColumns;
                    
                    if (allRows.Count % maxColumns != 0)
                    {
                        maxRows++;
                    }
                    var rowGrid = CustomTool.GetDocBoxGrid(maxRows, maxColumns);
                    var gridIndex = 0;
                    var columnIndex = 0;

                    // Tiles fill left to right and wrap after maxColumns, so the tenth tile in 4
                    // columns goes to row 2, column 1.
                    foreach (var row in allRows)
                    {
                        Grid.SetRow(row, gridIndex);
                        Grid.SetColumn(row, columnIndex);
                        rowGrid.Children.Add(row);
                        columnIndex++;

                        if (columnIndex >= maxColumns)
                        {
                            columnIndex = 0;
                            gridIndex++;
                        }
                    }
                    // The finished grid is added after any children this layout already has.
                    Children.Add(rowGrid);
                }
            }
        }
    }
}
