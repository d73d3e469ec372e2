/*
 * Turns one configured row into a grid of tools, one CustomTool per column. SetColumns orders the
 * configured columns by ColumnSort, builds each through SetColumn, then SetGrid places them side
 * by side. SetColumn copies the row's ViewModel, ParentViewModel, IsDoubleColumns and
 * RowParameters into each new tool, so these must be set before the columns are built. It reads
 * the column's JSON properties through GetToolProperties, binds app parameters, and attaches child
 * items. The read-only properties classify the finished row by looking through Columns.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.ViewModels;
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// One configured row of a custom page, folder or panel: a grid holding one CustomTool per
    /// column.
    /// </summary>
    public class RowItem : Grid
    {
        /// <summary>
        /// Filled only by SetColumn, in build order, and SetGrid places them by index. SetColumns
        /// never clears it, so a second call appends to the columns already there.
        /// </summary>
        public List<CustomTool> Columns { get; set; } = new List<CustomTool>();

        /// <summary>
        /// Copied into each tool when it is built, so setting it later does not reach tools already
        /// made. Its AppBase parameters are what SetColumn binds tools to.
        /// </summary>
        public CustomPageViewModel ViewModel { get; set; }

        /// <summary>
        /// Like ViewModel, copied into each tool at build time.
        /// </summary>
        public CustomPageViewModel ParentViewModel { get; set; }

        /// <summary>
        /// Handed to every tool as its ColumnParameters; all tools of the row share this one list.
        /// </summary>
        public List<ActionParameter> RowParameters { get; set; }

        /// <summary>
        /// Set by SetColumns before any column is built, so each tool sees it. A column built
        /// directly through SetColumn gets whatever value the row holds at that moment.
        /// </summary>
        public bool IsDoubleColumns { get; set; }

        public bool IsRowItem { get; set; }

        public List<AddoAttachmentListButtonTool> AttachmentTool { get; set; }

        /// <summary>
        /// The row's first tool.
        /// </summary>
        public CustomTool CustomTool => Columns.FirstOrDefault();

        /// <summary>
        /// Null when no column is a list panel.
        /// </summary>
        public CustomTool ListPanel => Columns.FirstOrDefault(e => e.Type == ToolType.ListPanel);

        public bool IsListPanel => ListPanel != null;

        /// <summary>
        /// The select box row that a list page puts before each result when several results can
        /// be chosen.
        /// </summary>
        public bool IsMultiOption => Columns.Count == 1 && Columns[0].Type == ToolType.CheckBox && Columns[0].CustomToolItem?.IsListItem == true;

        /// <summary>
        /// A select box row that is ticked.
        /// </summary>
        public bool IsSelected => IsMultiOption && Columns[0].CustomToolItem.ToolBooleanValue;

        /// <summary>
        /// The divider row that closes each result of a list page.
        /// </summary>
        public bool IsListSeperator => Columns.Count == 1 && Columns[0].Type == ToolType.Divider;

        /// <summary>
        /// An empty row is not hidden, and any column without a CustomToolItem makes the row count
        /// as not hidden.
        /// </summary>
        public bool IsHiddenTool => Columns.Count > 0 && Columns.All(e => e.CustomToolItem?.IsHiddenTool == true);

        public bool IsFooterPanelTool => Columns.Any(e => e.Type == ToolType.FooterPanel);

        /// <summary>
        /// A column without a CustomToolItem counts as visible. An empty row is not visible, though
        /// it is not hidden either.
        /// </summary>
        public bool IsRowVisible => Columns.Any(e => e.CustomToolItem == null || e.CustomToolItem.ToolVisibility);

        /// <summary>
        /// The row's tools of one type.
        /// </summary>
        public List<CustomTool> GetToolColumn(ToolType type) => Columns.Where(e => e.Type == type).ToList();

        /// <summary>
        /// Builds one column per configured column of the row, then lays them out.
        /// </summary>
        public void SetColumns(WelralinRowTool rowTool, ChildItem childItem = null, bool listItem = false, int resultNumber = 0, WelralinPageItem pageItem = null)
        {
            // A null row or column list leaves the row untouched: no columns, no grid, and
            // IsDoubleColumns keeps its old value.
            if (rowTool?.Columns == null)
            {
                return;
            }

            // True only for exactly two columns; with one or three it is false.
            IsDoubleColumns = rowTool.Columns.Count == 2;
            // OrderBy is stable, so columns with equal ColumnSort keep their configured order.
            // With ColumnSort values 2 and 1, the column sorted 1 is built first and becomes grid
            // column 0.
            foreach (var columnTool in rowTool.Columns.OrderBy(e => e.ColumnSort))
            {
                SetColumn(columnTool, childItem, listItem, resultNumber, pageItem);
            }

            // Runs once after all columns exist, because it rebuilds the column definitions from
            // the whole list.
            SetGrid();
        }

        /// <summary>
        /// Builds the tool of one column and adds it to Columns.
        /// </summary>
        public CustomTool SetColumn(WelralinColumnTool columnTool, ChildItem childItem = null, bool listItem = false, int resultNumber = 0, WelralinPageItem pageItem = null)
        {
            // This type chooses both the properties class in GetToolProperties and the tool that
            // SetTool builds.
            var type = columnTool.AddoToolType.ToEnum<ToolType>();
            var tool = new CustomTool
            {
                ViewModel = ViewModel,
                ParentViewModel = ParentViewModel,
                CurrentPageItem = pageItem,
                IsDoubleColumns = IsDoubleColumns,
                ColumnParameters = RowParameters,
            };
            // The list panel is attached before SetTool runs.
            if (childItem?.ListPages != null)
            {
                tool.CustomListPanel = new CustomControls.ListPanel { ListPages = childItem.ListPages };
            }

            tool.SetTool(type, GetToolProperties(type, columnTool.AddoToolProperty), listItem, resultNumber);
            // Null when the view model or its AppBase is missing.
            var parameters = ViewModel?.AppBase?.Parameters;
            // A match means a parameter whose FieldName, trimmed, equals the tool's BindingName
            // regardless of case; for example " OrderNo " matches "orderno". With no parameters
            // the first test is false, but bindable original text still leads to SetBindableValue,
            // which then receives null.
            if (parameters?.Any(e => string.Equals(e.FieldName?.Trim(), tool.CustomToolItem?.BindingName, System.StringComparison.OrdinalIgnoreCase)) == true
                || QuickAccess.IsBindableString(tool.CustomToolItem?.OriginalText))
            {
                tool.SetBindableValue(parameters);
            }
            // Child elements are attached only when SetTool produced a CustomToolItem.
            if (childItem != null && tool.CustomToolItem != null)
            {
                // The item gets the child item's own list, not a copy made here.
                tool.CustomToolItem.ChildElements = childItem.Children;
                tool.CustomToolItem.HideChildElements = childItem.HideChildElements;
                if (type == ToolType.DocBoxPanel)
                {
                    // A DocBox panel shows its folder rows, each bound to its own folder, in place of a label.
                    tool.Children.Clear();
                    childItem.Children.ForEach(tool.Children.Add);
                }
            }

            // Added only after it is fully set up. GetContextMenu also goes through here, so its
            // tool ends up in Columns too.
            Columns.Add(tool);
            return tool;
        }

        /// <summary>
        /// Places the columns side by side, each as wide as its tool's share of the row.
        /// </summary>
        public void SetGrid()
        {
            // Clearing children and definitions first makes repeated calls rebuild the layout from
            // Columns instead of stacking on the old one.
            Children.Clear();
            ColumnDefinitions.Clear();
            ColumnSpacing = 5;
            for (var i = 0; i < Columns.Count; i++)
            {
                // Star widths share the row by proportion: tools with GridLength 1 and 2 get one
                // third and two thirds of the width.
                ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(Columns[i].GridLength, GridUnitType.Star) });
                // Column i of the single row 0.
                Children.Add(Columns[i], i, 0);
            }
        }

        /// <summary>
        /// Builds the first tool of a context menu row.
        /// </summary>
        public CustomTool GetContextMenu(WelralinRowTool rowTool)
        {
            // Only the first configured column is used; any others are ignored.
            var column = rowTool?.Columns?.FirstOrDefault();
            // Without a column this returns a bare CustomTool that is not added to Columns. With
            // one, SetColumn builds it with its defaults: no child item, not a list item, result
            // number 0.
            return column == null ? new CustomTool() : SetColumn(column);
        }

        /// <summary>
        /// Reads a column's tool properties from their JSON into the class of the tool type.
        /// </summary>
        public static IAddoTool GetToolProperties(ToolType toolType, string json)
        {
            // Null or empty JSON becomes "{}", so the tool still gets a properties object with
            // default values instead of null.
            json = string.IsNullOrEmpty(json) ? "{}" : json;
            // Several type names map to the same properties class, so each group of cases shares
            // one deserialization.
            switch (toolType)
            {
                case ToolType.TextBox:
                case ToolType.Textbox:
                case ToolType.WelralinTextBox:
                case ToolType.WelralinTextBoxTool:
                    return JsonConvert.DeserializeObject<WelralinTextBoxTool>(json);
                case ToolType.SearchBox:
                case ToolType.WelralinSearchBox:
                case ToolType.WelralinSearchBoxTool:
                    return JsonConvert.DeserializeObject<WelralinSearchBoxTool>(json);
                case ToolType.SearchBox2:
                case ToolType.WelralinSearchBox2:
                    return JsonConvert.DeserializeObject<AddoSearchBox2Tool>(json);
                case ToolType.SearchBar:
                case ToolType.WelralinSearchBarTool:
                case ToolType.WelralinMultiSelectSearchBar:
                    return JsonConvert.DeserializeObject<WelralinSearchBarTool>(json);
                case ToolType.WelralinSearchHeaderTool:
                    return JsonConvert.DeserializeObject<WelralinSearchHeaderTool>(json);
                case ToolType.ComboBox:
                case ToolType.Dropdown:
                case ToolType.Picker:
                    return JsonConvert.DeserializeObject<AddoComboBoxTool>(json);
                case ToolType.NumberBox:
                case ToolType.Counter:
                case ToolType.WelralinNumberBox:
                    return JsonConvert.DeserializeObject<AddoNumberBoxTool>(json);
                case ToolType.YesNo:
                case ToolType.YesNoOption:
                    return JsonConvert.DeserializeObject<WelralinYesNoOptionTool>(json);
                case ToolType.CheckBox:
                case ToolType.Checkbox:
                    return JsonConvert.DeserializeObject<AddoCheckBoxTool>(json);
                case ToolType.Switch:
                case ToolType.CustomSwitch:
                    return JsonConvert.DeserializeObject<AddoSwitchTool>(json);
                case ToolType.Signature:
                case ToolType.ASignatureTool:
                case ToolType.WelralinSignatureTool:
                    return JsonConvert.DeserializeObject<WelralinSignatureTool>(json);
                case ToolType.DetailLabel:
                    return JsonConvert.DeserializeObject<WelralinDetailLabelTool>(json);
                case ToolType.HiddenLabel:
                    return JsonConvert.DeserializeObject<WelralinHiddenLabelTool>(json);
                case ToolType.InfoLabel:
                    return JsonConvert.DeserializeObject<AddoInfoLabelTool>(json);
                case ToolType.Button:
                case ToolType.ActionButton:
                case ToolType.NavigationButton:
                case ToolType.Approval:
                case ToolType.WelralinButtonTool:
                    return JsonConvert.DeserializeObject<WelralinButtonTool>(json);
                case ToolType.ListButton:
                case ToolType.ResultListButton:
                    return JsonConvert.DeserializeObject<WelralinListButtonTool>(json);
                case ToolType.SendMail:
                case ToolType.Email:
                    return JsonConvert.DeserializeObject<WelralinSendMailTool>(json);
                case ToolType.WelralinEmailSendTo:
                    return JsonConvert.DeserializeObject<AddoEmailSendToTool>(json);
                case ToolType.Attachment:
                case ToolType.FileAttachment:
                case ToolType.WelralinAttachmentTool:
                    return JsonConvert.DeserializeObject<AddoAttachmentTool>(json);
                case ToolType.WelralinScanner:
                case ToolType.WelralinScannerButton:
                case ToolType.QrCodeTool:
                    return JsonConvert.DeserializeObject<AddoScannerTool>(json);
                case ToolType.Datepicker:
                case ToolType.WelralinDatePicker:
                    return JsonConvert.DeserializeObject<AddoDatePickerTool>(json);
                case ToolType.WelralinRiskElementControlTool:
                    return JsonConvert.DeserializeObject<AddoRiskElementControlTool>(json);
                case ToolType.PictureBox:
                    return JsonConvert.DeserializeObject<AddoPictureBoxTool>(json);
                case ToolType.RiskQuestion:
                case ToolType.ARiskQuestionTool:
                case ToolType.WelralinRiskQuestionTool:
                    return JsonConvert.DeserializeObject<WelralinRiskQuestionTool>(json);
                case ToolType.RiskEvaluation:
                case ToolType.ARiskEvaluationTool:
                    return JsonConvert.DeserializeObject<WelralinRiskEvaluationTool>(json);
                case ToolType.ListPanel:
                case ToolType.ListView:
                case ToolType.ScrollableListView:
                    return JsonConvert.DeserializeObject<AddoListPanelTool>(json);
                case ToolType.AutoFillPanel:
                    return JsonConvert.DeserializeObject<AddoAutoFillePanelTool>(json);
                case ToolType.Pdf:
                case ToolType.PdfGeneration:
                    return JsonConvert.DeserializeObject<WelralinPdfButtonTool>(json);
                case ToolType.FileDownloadTool:
                case ToolType.DocumentTool:
                    return JsonConvert.DeserializeObject<AddoFileDownloadTool>(json);
                case ToolType.FolderButton:
                    return JsonConvert.DeserializeObject<AddoFolderButtonTool>(json);
                case ToolType.FileButton:
                    return JsonConvert.DeserializeObject<AddoFileButtonTool>(json);
                case ToolType.DocBoxPanel:
                case ToolType.FolderExplorerPanel:
                    return JsonConvert.DeserializeObject<AddoDoxBoxPanelTool>(json);
                case ToolType.AttachmentPanel:
                    return JsonConvert.DeserializeObject<AddoAttachmentPanelTool>(json);
                case ToolType.FileUpload:
                    return JsonConvert.DeserializeObject<AddoFileUploadTool>(json);
                case ToolType.ExpandablePanel:
                    return JsonConvert.DeserializeObject<AddoExpandablePanelTool>(json);
                case ToolType.RadioButtons:
                    return JsonConvert.DeserializeObject<AddoRadioButtonsTool>(json);
                case ToolType.FooterPanel:
                    return JsonConvert.DeserializeObject<AddoFooterPanelTool>(json);
                case ToolType.ImageButton:
                case ToolType.WelralinImageButton:
                    return JsonConvert.DeserializeObject<AddoImageButtonTool>(json);
                case ToolType.FileExplorerPanel:
                    return JsonConvert.DeserializeObject<AddoFileExplorerPanelTool>(json);
                case ToolType.DetailPanel:
                    return JsonConvert.DeserializeObject<WelralinDetailPanel>(json);
                // Any type not listed above has its properties read as a label tool.
                default:
                    return JsonConvert.DeserializeObject<AddoLabelTool>(json);
            }
        }
    }
}
