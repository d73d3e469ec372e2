/*
 * Handles the search, auto-fill and attachment work of a page built from rows of tool columns.
 * SetEvaluation copies a value entered on a pop-up tool back into the matching tools of this page
 * and then leaves the pop-up. The two GetSearchResults overloads send a back-end action request
 * and feed its results either to an autocomplete list or to a combo box, keeping an optional "(n)"
 * count label in step. GetToolFromRows is the shared lookup by ToolId that the count-label helpers
 * depend on. The attachment helpers find a check-in button and the attachment tool bound to it, or
 * save an attachment to a temp folder and open it.
 */
using Acr.UserDialogs;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using SignaturePad.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        /// <summary>
        /// Copies the value held by customTool into every column of this page whose ToolId equals
        /// the tool name in its properties, raising OnEvaluationSet for each with the id and
        /// whether the copied value is non-empty. The properties cast chosen by toolType must match
        /// the real property type, or the cast throws. An AutoFillTool value not listed in the
        /// switch updates nothing, but the page still goes back.
        /// </summary>
        public async void SetEvaluation(CustomTool customTool, AutoFillTool toolType)
        {
            if (customTool != null)
            {
                // Flattens the page one level deep. The child rows of container columns come ahead
                // of their parent row, so nested tools are also matched. Grandchild rows are not
                // reached.
                List<RowItem> rows = new List<RowItem>();

                foreach (var row in Rows)
                {
                    var haveSubParenet = false;
                    foreach (var column in row.Columns)
                    {
                        if (column.CustomToolItem != null && column.CustomToolItem.HasChildElements)
                        {
                            rows.AddRange(column.CustomToolItem.ChildElements);
                            haveSubParenet = true;
                        }
                    }

                    if (haveSubParenet)
                    {
                        if (row.Columns.Count > 0)
                        {
                            rows.Add(row);
                        }
                    }
                    else
                    {
                        rows.Add(row);
                    }
                }

                switch (toolType)
                {
                    case AutoFillTool.TextBox:
                        var txtboxProp = (WelralinTextBoxTool)customTool.ToolProperties;
                        foreach (RowItem row in rows)
                        {
                            foreach (var column in row.Columns)
                            {
                                if (column.CustomToolItem != null && column.CustomToolItem.ToolId == txtboxProp.ToolName)
                                {
                                    column.CustomToolItem.ToolValue = customTool.CustomToolItem?.ToolValue;
                                    OnEvaluationSet?.Invoke(column.CustomToolItem?.ToolId, !string.IsNullOrEmpty(column.CustomToolItem?.ToolValue));
                                }
                            }
                        }
                        break;
                    case AutoFillTool.RiskQuestion:
                        var riskQuestionProp = (WelralinRiskQuestionTool)customTool.ToolProperties;
                        foreach (RowItem row in rows)
                        {
                            foreach (var column in row.Columns)
                            {
                                if (column.CustomToolItem != null && column.CustomToolItem.ToolId == riskQuestionProp.ToolName)
                                {
                                    column.CustomToolItem.ToolValue = customTool.CustomToolItem?.ToolValue;
                                    OnEvaluationSet?.Invoke(column.CustomToolItem?.ToolId, !string.IsNullOrEmpty(column.CustomToolItem?.ToolValue));
                                }
                            }
                        }
                        break;

                    case AutoFillTool.RiskElementControl:
                        var clrskPorp = (WelralinRiskElementControlTool)customTool.ToolProperties;
                        foreach (RowItem row in rows)
                        {
                            foreach (var column in row.Columns)
                            {
                                if (column.CustomToolItem != null && column.CustomToolItem.ToolId == clrskPorp.ToolName)
                                {
                                    // A source with no risk-control list leaves the target
                                    // untouched and raises no event.
                                    if (customTool.CustomToolItem?.SelectedRiskControls != null)
                                    {
                                        // The target list is created when missing and cleared
                                        // before the copy, so it ends up as a copy of the source
                                        // selection rather than a merge with it.
                                        column.CustomToolItem.SelectedRiskControls = (column.CustomToolItem?.SelectedRiskControls ?? new List<RiskCategoryItem>());
                                        column.CustomToolItem.SelectedRiskControls.Clear();
                                        column.CustomToolItem.ToolValue = customTool.CustomToolItem?.ToolValue;
                                        foreach (var item in customTool.CustomToolItem?.SelectedRiskControls)
                                        {
                                            column.CustomToolItem?.AddRiskCategoryItem(item);
                                        }
                                        // An empty selection reports false even when ToolValue has
                                        // text.
                                        if (column.CustomToolItem?.SelectedRiskControls?.Count > 0)
                                        {
                                            OnEvaluationSet?.Invoke(column.CustomToolItem?.ToolId, !string.IsNullOrEmpty(column.CustomToolItem?.ToolValue));
                                        }
                                        else
                                        {
                                            OnEvaluationSet?.Invoke(column.CustomToolItem?.ToolId, false);
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case AutoFillTool.Signature:
                        var sigPorp = (WelralinSignatureTool)customTool.ToolProperties;
                        foreach (RowItem row in rows)
                        {
                            foreach (var column in row.Columns)
                            {
                                if (column.CustomToolItem != null && column.CustomToolItem.ToolId == sigPorp.ToolName)
                                {
                                    // The value is reset first. When there is no signature view or
                                    // no image stream, the column is left empty and no event is
                                    // raised.
                                    column.CustomToolItem.ToolValue = string.Empty;

                                    if (customTool.SignatureTool != null)
                                    {
                                        var stream = await ((ExtendedSignaturePadView)customTool.SignatureTool).GetImageStreamAsync(SignatureImageFormat.Png, true, true);

                                        if (stream != null)
                                        {
                                            using (var associatedImageBinParams = new BinaryReader(stream))
                                            {
                                                // The stream is rewound before the read, so all of
                                                // it is read into the byte array.
                                                associatedImageBinParams.BaseStream.Position = 0;
                                                var associatedImageByteArrayParams = associatedImageBinParams.ReadBytes((int)stream.Length);

                                                // The PNG bytes are stored as a Base64 string. The
                                                // pad view is also kept on the column alongside the
                                                // string.
                                                column.CustomToolItem.ToolValue = Convert.ToBase64String(associatedImageByteArrayParams);

                                                OnEvaluationSet?.Invoke(column.CustomToolItem?.ToolId, !string.IsNullOrEmpty(column.CustomToolItem?.ToolValue));
                                                column.SignatureTool = customTool.SignatureTool;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        break;
                }
                // Xamarin.Forms' SendBackButtonPressed acts as a back press on the page, closing
                // the pop-up once the values have been copied.
                Page.SendBackButtonPressed();
            }
        }

        /// <summary>
        /// Looks only at top-level rows. It takes the first row that has an attachment column with
        /// a CustomToolItem, then the first attachment column in that row, and returns true when
        /// that column holds at least one selected attachment. A null list counts as none.
        /// </summary>
        private bool ShouldAttachmentScript()
        {
            var attachmentCont = Rows.Where(c => c.Columns != null && c.Columns.Any(a => a.CustomToolItem != null && a.Type == ToolType.WelralinAttachmentTool))
                .Select(e => e.Columns.FirstOrDefault(b => b.Type == ToolType.WelralinAttachmentTool))
                .FirstOrDefault()?.CustomToolItem?.SelectedAttachments?.Count;

            if (attachmentCont != null && attachmentCont > 0)
                return true;

            return false;
        }

        /// <summary>
        /// Finds the count label named by a search bar or search box, sets its value to "(0)" and
        /// returns it so the count can be written later. Any other tool type, an empty CountLabel,
        /// or a label not found gives null. Both branches search with the default wildcard type, so
        /// the label may be a tool of any type.
        /// </summary>
        private CustomTool GetCountLabel(CustomTool tool)
        {
            if (tool.Type == ToolType.WelralinSearchBarTool)
            {
                var properties = (WelralinSearchBarTool)tool.ToolProperties;
                if (!string.IsNullOrEmpty(properties.CountLabel))
                {

                    var searchHeaderTool = GetToolFromRows(properties.CountLabel);

                    if (searchHeaderTool != null)
                    {
                        searchHeaderTool.CustomToolItem.ToolValue = $"(0)";

                        return searchHeaderTool;
                    }
                }
            }

            if (tool.Type == ToolType.WelralinSearchBoxTool)
            {
                var properties = (WelralinSearchBoxTool)tool.ToolProperties;
                if (!string.IsNullOrEmpty(properties.CountLabel))
                {

                    var searchHeaderTool = GetToolFromRows(properties.CountLabel, ToolType.WelralinSearchHeaderTool);

                    if (searchHeaderTool != null)
                    {
                        searchHeaderTool.CustomToolItem.ToolValue = $"(0)";

                        return searchHeaderTool;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Does the same as GetCountLabel, but takes the search-box properties directly, for
        /// callers that have no CustomTool.
        /// </summary>
        private CustomTool GetCountLabelWelralinSerchBox(WelralinSearchBoxTool tool)
        {
            var properties = tool;
            if (!string.IsNullOrEmpty(properties.CountLabel))
            {
                var searchHeaderTool = GetToolFromRows(properties.CountLabel);

                if (searchHeaderTool != null)
                {
                    searchHeaderTool.CustomToolItem.ToolValue = $"(0)";

                    return searchHeaderTool;
                }
            }

            return null;
        }

        /// <summary>
        /// Wraps the count in parentheses and writes it through SetToolValue by the label's
        /// ToolName; for example "7" becomes "(7)". A null tool, as returned when no label is
        /// configured, is ignored. The properties must be WelralinSearchHeaderTool, or the cast
        /// throws.
        /// </summary>
        private void SetCountLabel(CustomTool tool, string count)
        {
            if (tool != null)
            {
                var properties = (WelralinSearchHeaderTool)tool.ToolProperties;

                count = "(" + count + ")";

                SetToolValue(properties.ToolName, count);
            }
        }

        public void ViewAddressBook(ToolItem tool)
        {
            NavigationManager.Instance.OpenPage(new EmailAddressPage(Page, tool), true);
        }

        /// <summary>
        /// Opens the next page only when nextPage is non-null and GotoNextPage is set. A caller may
        /// pass a ready-made appBase, and then the two parameter lists are not used.
        /// </summary>
        public async Task GotoDetailsPage(NextPage nextPage, List<global::Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter> parameters, List<global::Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter> previousParameter, object[] pageParameters = null, AppBaseViewModel appBase = null)
        {
            if (nextPage != null)
            {
                if (nextPage.GotoNextPage)
                {
                    //Parameters into appViewmodel
                    if (appBase == null)
                    {
                        // The new context is a child of the current one. It keeps the current app
                        // when nextPage names none and reuses the current host page. Null
                        // parameter lists become empty lists.
                        appBase = new AppBaseViewModel()
                        {
                            AppItem = nextPage.App ?? AppBase.AppItem,
                            PageItem = nextPage.Page,
                            Page = AppBase.Page,
                            ParentAppBase = AppBase,
                            Parameters = parameters ?? new List<global::Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>(),
                            PreviousParameters = previousParameter ?? new List<global::Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter>()
                        };
                    }

                    // PDF fields collected from this page are merged with those already carried by
                    // the current context, so the next page sees both.
                    var pdfFields = await GetPdfFields(null, false);
                    appBase.PdfFields = QuickAccess.MergePdfFields(AppBase.PdfFields, pdfFields);

                    // Passing this makes the current view model the parent of the new page. Page
                    // parameters are set after construction.
                    var viewModel = new CustomPage(Page, appBase, false, this);
                    viewModel.ViewModel.Parameters = pageParameters;

                    NavigationManager.Instance.OpenPage(viewModel, true);
                }
            }
        }

        /// <summary>
        /// Runs the box's back-end action and keeps only the results with at least one non-empty
        /// field value that starts with the filter after trimming, ignoring case. Each kept result
        /// becomes a FieldName-to-FieldValue dictionary; two fields with the same name in one
        /// result make ToDictionary throw.
        /// </summary>
        public async Task<List<AutoCompleteItem>> GetSearchResults(string filter, WelralinSearchBoxTool properties)
        {
            var actionRequest = await GetActionRequest(0, false);

            // Looked up before the request is sent, so the label shows "(0)" while the search
            // runs.
            var countLabel = GetCountLabelWelralinSerchBox(properties);

            actionRequest.ActionCode = properties.BackEndLogic;
            actionRequest.HttpMethod = HttpPost.POST.ToString();
            actionRequest.DbOption = Convert.ToInt16(properties.DbOption);

            // With DisablePaging, page size and max page are both sent as 0. Otherwise the box's
            // PageSize and MaxPage are used, with a starting offset of 0. A null response is
            // treated as no results.
            var results = ((await CloudClient.Instance.GetActionResponse(actionRequest, properties.DisablePaging ? 0 : properties.PageSize, 0, properties.DisablePaging ? 0 : properties.MaxPage))?.Results ?? new List<ActionReturnResult>()).Where(i => i.ActionParameters != null && i.ActionParameters.Any(j => !string.IsNullOrEmpty(j.FieldValue) && j.FieldValue.Trim().StartsWith(filter, StringComparison.OrdinalIgnoreCase))).Select(i => i.ActionParameters.ToDictionary(j => j.FieldName, j => j.FieldValue));

            // The cap is applied after filtering. For example, 12 matches with ItemsCount 5 give 5
            // items, and the label shows "(5)".
            results = results.Take(properties.ItemsCount);

            // An alignment not handled below keeps Start.
            TextAlignment textAlign = TextAlignment.Start;

            switch (properties.ToolAlignment)
            {
                case WelralinTextAlignment.Right:
                    textAlign = TextAlignment.End;
                    break;

                case WelralinTextAlignment.Left:
                    textAlign = TextAlignment.Start;
                    break;

                case WelralinTextAlignment.Center:
                    textAlign = TextAlignment.Center;
                    break;
            }

            // The query is only run here by ToList, so the filter, the Take and the count all work
            // on one evaluation.
            var source = results.Select(i => new AutoCompleteItem(i, properties.TextSize, textAlign)).ToList();
            SetCountLabel(countLabel, source.Count.ToString());
            return source;
        }

        /// <summary>
        /// Sends the typed text as the value of the parameter named by BindingName and lets
        /// SetComboBoxLoader fill the combo box; its result is returned as is. An empty BindingName
        /// sends the request without the text.
        /// </summary>
        public async Task<bool> GetSearchResults(string text, IComboBox properties, CustomTool customTool)
        {
            var actionRequest = await GetActionRequest(0, false);

            if (!string.IsNullOrEmpty(properties.BindingName))
            {
                // The request field name is trimmed before the case-sensitive compare; BindingName
                // is not trimmed. An existing parameter is overwritten, otherwise a new one is
                // added.
                var parameter = actionRequest.Parameters.FirstOrDefault(e => e.FieldName.Trim().Equals(properties.BindingName));

                if (parameter != null)
                {
                    parameter.FieldValue = text;
                }
                else
                {
                    actionRequest.AddParameters(new global::Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionParameter() { FieldName = properties.BindingName, FieldValue = text });
                }
            }

            actionRequest.ActionCode = properties.BackEndLogic;
            actionRequest.HttpMethod = HttpPost.POST.ToString();
            actionRequest.DbOption = properties.DbOption;

            return await SetComboBoxLoader(customTool, properties, actionRequest);
        }

        /// <summary>
        /// Looks up a tool by ToolId. Passing WelralinSearchHeaderTool, the default, matches any
        /// type. Any other value also requires the column's Type to match. Child elements are
        /// searched before the parent column itself.
        /// </summary>
        public CustomTool GetToolFromRows(string toolName, ToolType toolType = ToolType.WelralinSearchHeaderTool)
        {
            // ResultSelect also works as a match-any type, just like WelralinSearchHeaderTool.
            // Only one level of child rows is searched, and child rows are expected to have a
            // non-null Columns list.
            foreach (var Row in Rows)
            {
                if (Row.Columns != null)
                {
                    foreach (var column in Row.Columns)
                    {
                        // Null check for child elements
                        if (column.CustomToolItem?.ChildElements?.Count > 0)
                        {
                            foreach (var row in column.CustomToolItem?.ChildElements)
                            {
                                var matchingCol = row.Columns.FirstOrDefault(i => i.CustomToolItem?.ToolId == toolName);

                                if (matchingCol != null)
                                {
                                    if (toolType == ToolType.WelralinSearchHeaderTool || toolType == ToolType.ResultSelect)
                                    {
                                        // A match found in a child row takes the ParentViewModel
                                        // of its container column. Top-level matches are returned
                                        // without this.
                                        matchingCol.ParentViewModel = column.ParentViewModel;
                                        return matchingCol;
                                    }

                                    if (toolType == matchingCol.Type)
                                    {
                                        matchingCol.ParentViewModel = column.ParentViewModel;
                                        return matchingCol;
                                    }
                                }
                            }

                            // A container column is checked against the name only after none of
                            // its children matched.
                            if (column.CustomToolItem != null && column.CustomToolItem.ToolId != null && column.CustomToolItem.ToolId.Equals(toolName))
                            {
                                if (toolType == ToolType.WelralinSearchHeaderTool || toolType == ToolType.ResultSelect)
                                {
                                    return column;
                                }
                                if (toolType == column.Type)
                                {
                                    return column;
                                }
                            }
                        }
                        else if (column.CustomToolItem != null && column.CustomToolItem.ToolId != null && column.CustomToolItem.ToolId.Equals(toolName))
                        {
                            if (toolType == ToolType.WelralinSearchHeaderTool || toolType == ToolType.ResultSelect)
                            {
                                return column;
                            }
                            if (toolType == column.Type)
                            {
                                return column;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Writes the attachment bytes under the absolute "files/Temp" folder, creating the folder
        /// first. It opens the file only when option is false, so true just saves it. A file
        /// already at that path gets the new content.
        /// </summary>
        private static void SaveFileAsAndOpen(Attachment attachment, string fileName, bool option)
        {
            var fileTempPath = FileService.ToAbsolutePath("files/Temp");

            FileService.Instance.CreateDirectory(fileTempPath);
            var path = Path.Combine(fileTempPath, fileName);
            FileService.Save(path, attachment.Content);
            if (!option)
            {
                FileService.Instance.Open(path);
            }
        }

        /// <summary>
        /// Shows the loading state, waits 500 ms, then saves and opens the file in a continuation
        /// that runs on the caller's synchronization context, which is the UI context when called
        /// from the UI. IsLoading is cleared only after that continuation has finished.
        /// </summary>
        public async void OpenAttachment(Attachment attachment)
        {
            IsLoading = true;
            await Task.Delay(500).ContinueWith(i =>
            {
                try
                {
                    // The name is fixed apart from the extension, so attachments of the same type
                    // reuse one temp file.
                    string fileName = "attachment" + attachment.Extension;
                    SaveFileAsAndOpen(attachment, fileName, false);

                    // A successful open is also tracked, with a null exception and the connection
                    // details.
                    CrashesService.TrackInfo(null, CloudClient.Instance.ConnectionInfo.ToDictionary());
                }
                catch (Exception ex)
                {
                    CrashesService.TrackInfo(ex, CloudClient.Instance.ConnectionInfo.ToDictionary());

                    // On failure the toast names the attachment's own FileName, not the temp name.
                    var toastMsg = string.Format(Resources.OpeningAttachmentFailed, attachment.FileName);
                    UserDialogs.Instance.Toast(toastMsg);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
            IsLoading = false;
        }

        /// <summary>
        /// Finds the button named parentName and the attachment tool, in the page rows or in the
        /// rows of list item rowNumber, and passes them to the static overload. Both start as empty
        /// CustomTool objects, so a search that finds nothing makes the overload return null.
        /// </summary>
        private AttachmentSupport GetAttachments(string parentName, bool listItem, int rowNumber)
        {
            string toolParentId = string.Empty;
            bool executeFirst = true;

            List<RowItem> currentRows = new List<RowItem>();

            if (!listItem)
            {
                currentRows = Rows;
            }
            else
            {
                currentRows = GetListRows(rowNumber);
            }

            CustomTool parentTool = new CustomTool();
            CustomTool attachmentTool = new CustomTool();

            foreach (var Row in currentRows)
            {
                if (Row?.Columns != null)
                {
                    foreach (var column in Row?.Columns)
                    {
                        if (column != null)
                        {
                            // Any attachment column inside a list tool's child rows is taken, the
                            // last one winning. After one is found, top-level attachment columns
                            // met later are no longer taken.
                            if (column is { Type: ToolType.WelralinListTool })
                            {
                                foreach (var child in column.CustomToolItem?.ChildElements)
                                {
                                    foreach (var col in child?.Columns)
                                    {
                                        if (col is { Type: ToolType.WelralinAttachmentTool })
                                        {
                                            executeFirst = false;
                                            attachmentTool = col;
                                        }
                                    }
                                }

                                continue;
                            }

                            if (column is { Type: ToolType.WelralinAttachmentTool } && executeFirst)
                            {
                                attachmentTool = column;
                            }
                            else if (column.CustomToolItem?.ToolId != null)
                            {
                                // Only group tools are searched one level down for the button. The
                                // group's ToolId is kept so the button name can be prefixed.
                                if (column.CustomToolItem?.ChildElements?.Count() > 0)
                                {
                                    if (column is { Type: ToolType.WelralinGroupTool })
                                    {
                                        foreach (var row in column.CustomToolItem?.ChildElements)
                                        {
                                            foreach (var col in row?.Columns)
                                            {
                                                if (col.CustomToolItem != null && col.CustomToolItem.ToolId.Equals(parentName))
                                                {
                                                    toolParentId = column.CustomToolItem.ToolId;
                                                    parentTool = col;
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (column.CustomToolItem.ToolId.Equals(parentName))
                                {
                                    parentTool = column;
                                }
                            }
                        }
                    }
                }
            }

            return GetAttachments(attachmentTool, parentTool, toolParentId);
        }

        /// <summary>
        /// Returns work only when tool is an attachment tool, parentTool is a button whose
        /// effective name equals the attachment's CheckinButton, and at least one attachment is
        /// selected; otherwise it returns null. The properties are copied into an
        /// AttachmentSupport, and each selected file with content is added as Base64.
        /// </summary>
        private static AttachmentSupport GetAttachments(CustomTool tool, CustomTool parentTool, string toolParentId = "")
        {
            if (tool.Type == ToolType.WelralinAttachmentTool && parentTool.Type == ToolType.WelralinButtonTool)
            {
                var parentProperties = (WelralinButtonTool)parentTool.ToolProperties;
                var buttonName = parentProperties.ToolName;
                if (!string.IsNullOrEmpty(toolParentId))
                {
                    // The group id is prefixed to the button name used in the comparison below.
                    // For example, group "grp1" and button "Save" give "grp1_Save".
                    buttonName = toolParentId + "_" + parentProperties.ToolName;
                }
                var properties = (WelralinAttachmentTool)tool.ToolProperties;

                if (!string.IsNullOrEmpty(properties.CheckinButton) && buttonName.Equals(properties.CheckinButton) && tool.CustomToolItem?.SelectedAttachments != null)
                {
                    if (tool.CustomToolItem?.SelectedAttachments.Count > 0)
                    {
                        var attachment = new AttachmentSupport()
                        {
                            AttachmentDetails = properties.AttachmentSupport,
                            KeyRef = properties.FileObj,
                            LuName = properties.LuName,
                            GroupId = properties.IFSGroupId,
                            ToolProperty = (WelralinAttachmentTool)tool.ToolProperties,
                            FileAttachments = new List<FileAttachment>(),
                            ExecteFirst = properties.ExecuteFirst,
                            BackEndLogicCode = properties.BackEndLogic,
                            DbOption = properties.DbOption
                        };

                        if (tool?.CustomToolItem?.SelectedAttachments != null)
                        {
                            foreach (var item in tool.CustomToolItem?.SelectedAttachments)
                            {
                                if (item != null && item.Content != null)
                                {
                                    attachment.FileAttachments.Add(new FileAttachment()
                                    {
                                        FileDataString = Convert.ToBase64String(item.Content),
                                        FileName = item.FileName,
                                        ContentType = item.ContentType
                                    });
                                }
                            }
                        }

                        // Attachments with null content are skipped. If all are skipped, the
                        // object is still returned, but Execute stays false.
                        if (attachment.FileAttachments.Count > 0)
                        {
                            attachment.Execute = true;
                        }

                        return attachment;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves contextPageName in the current app, stores it as PageItem, and shows that page
        /// as a context menu for the given list row. PageItem stays replaced after the menu is
        /// shown.
        /// </summary>
        public async Task ShowContextMenuForDocBox(List<ActionReturnResult> results, string contextPageName, bool listItem = false, int resultNumber = 0)
        {
            PageItem = LocalLogic.GetPage(AppBase.AppItem, contextPageName);
            await ShowContextMenu(PageItem, null, listItem, resultNumber);
        }
    }
}
