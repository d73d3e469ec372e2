/*
 * Runs the interactive flows of a custom page view model: a context action sheet built from
 * approval tools and action results, an attachment picker that routes to camera, gallery, video,
 * file or audio capture, barcode scanning, risk category selection, and validated number and date
 * prompts. Captured media is read into memory as an Attachment, its temporary file is deleted, and
 * the attachment is appended to the tool's SelectedAttachments before RefreshAttachments is
 * called. Most flows catch exceptions, report them through CrashesService.TrackInfo with the error
 * flag set, and show a toast. The view model's Rows collection is shared state: ShowContextMenu
 * and AddHiddenLabel insert into it, while SetRiskCategoryItem and AutoCompleteCommand scan it for
 * matching tools. Search box and combo box commands forward to ActionCommand with the tool's
 * back-end logic and list position.
 */
using Acr.UserDialogs;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using Plugin.ContactService;
using Plugin.ContactService.Shared;
using Plugin.DeviceInfo;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using AutoCompleteView2 = Telbera.MobileAction.Controls.AutoCompleteView;
using WelralinResult = Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ActionReturnResult;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        /// <summary>
        /// Shows an action sheet built from the approval-type tools in contextMenu.Rows, then runs
        /// the chosen tool through ActionCommand. There are two modes. If results is non-empty and
        /// an approval tool exists, the sheet has one entry per result. Otherwise it has one entry
        /// per approval tool. Nothing happens when contextMenu or its Rows is null.
        /// </summary>
        private async Task ShowContextMenu(WelralinPageItem contextMenu, List<WelralinResult> results, bool listItem = false, int resultNumber = 0)
        {
            if (contextMenu?.Rows != null)
            {
                // This row is used here only to turn each page item into a CustomTool through
                // GetContextMenu.
                var row = new RowItem { ViewModel = this };
                var isActionMenu = false;
                var contextButtons = new List<ContextButton>();
                // Only the first approval tool that has a CustomToolItem is used to receive
                // parameters and to build per-result entries.
                var approvalButton = contextMenu.Rows.Select(i => row.GetContextMenu(i))
                      .FirstOrDefault(i => i.CustomToolItem != null && i.Type == ToolType.Approval);
                var firstResult = results?.FirstOrDefault();
                if (firstResult?.ActionParameters != null)
                {
                    // Only the first result's parameters are appended here. Each null-conditional
                    // step skips the append silently when the view model or its list is absent.
                    approvalButton?.ViewModel?.ApprovalColumnParameters?
                        .AddRange(firstResult.ActionParameters);
                }
                if (approvalButton?.CustomToolItem != null)
                {
                    var actionMenuAlert = (WelralinButtonTool)approvalButton.ToolProperties;
                    if (results != null && results.Count > 0)
                    {
                        // count is the 1-based position of the result. It becomes the entry's
                        // value when the bound parameter is empty, so three results with no bound
                        // value produce the values "1", "2" and "3".
                        var count = 0;
                        foreach (var item in results)
                        {
                            count++;
                            var text = CustomTool.GetParameterText(actionMenuAlert.BindingName, string.Empty, item.ActionParameters, this);

                            if (string.IsNullOrEmpty(text))
                            {
                                text = count.ToString();
                            }
                            // The label template is DisplayText, or the tool item's CustomText
                            // when DisplayText is empty. It is resolved against this result's
                            // parameters. If it resolves to empty, the value text is shown
                            // instead.
                            var displayText = CustomTool.GetParameterText(string.Empty,
                                string.IsNullOrEmpty(actionMenuAlert.DisplayText) ? approvalButton.CustomToolItem?.CustomText : actionMenuAlert.DisplayText, item.ActionParameters, this);

                            // Because of the count fallback above, text is non-empty here, so each
                            // result adds exactly one button.
                            if (!string.IsNullOrEmpty(text))
                            {
                                displayText = !string.IsNullOrEmpty(displayText) ? displayText : text;
                                contextButtons.Add(new ContextButton
                                {
                                    Text = displayText.SafeTrim(),
                                    Value = text.SafeTrim()
                                });
                            }
                            // This switches the sheet to per-result mode as soon as at least one
                            // result has been processed.
                            isActionMenu = true;
                        }
                    }

                }
                // Holds all approval tools with a CustomToolItem, in row order. In the per-tool
                // mode, the sheet index maps straight into this list.
                var menuButtons = contextMenu.Rows.Select(i => row.GetContextMenu(i))
                     .Where(i => i.CustomToolItem != null && i.Type == ToolType.Approval).ToList();
                var menuItems = new List<string>();
                if (!isActionMenu)
                {
                    menuItems = menuButtons.Select(i => i.CustomToolItem?.ToolValue).ToList();
                }
                else
                {
                    menuItems = contextButtons.Select(i => i.Text).ToList();
                }

                // Icons come from menuButtons in both modes, so there is one icon per approval
                // tool, not one per result. The Cast throws if a ToolProperties value is not a
                // WelralinButtonTool.
                var icons = menuButtons.Select(i => i.ToolProperties).Cast<WelralinButtonTool>().Select(i => i.Icon.GetImageSource()).ToList();
                var index = await CommonOperations.DisplayActionSheet(menuItems, icons, contextMenu.AddoPageTitle);
                // An index below zero means no entry was taken, and the method ends.
                if (index > -1)
                {
                    CustomTool menu;
                    if (isActionMenu)
                    {
                        // In per-result mode the first approval tool runs, and its ToolValue is
                        // overwritten with the chosen result's value. For example, picking the
                        // second of three unlabelled results sets it to "2". A hidden-label row
                        // built from that value is added to Rows before ActionCommand runs.
                        menu = menuButtons[0];
                        menu.CustomToolItem.ToolValue = contextButtons[index].Value;
                        row = new RowItem { ViewModel = this };
                        row.SetColumns(menu.CustomToolItem?.ToolValue.GetCustomHiddenLabel(menu.CustomToolItem?.BindingName), null, listItem, resultNumber);
                        AddHiddenLabel(row, listItem, resultNumber);
                    }
                    else
                    {
                        // The index lines up with menuButtons because menuItems was projected from
                        // the same list.
                        menu = menuButtons[index];
                    }
                    var child = (WelralinButtonTool)menu.ToolProperties;
                    // The full results list is passed on along with the list position, so the
                    // action can see every result and not only the chosen one.
                    await ActionCommand(menu, child.BackEndLogic, listItem, resultNumber, false, 0, results: results);
                }
            }
        }

        /// <summary>
        /// For a non-list page the row is appended to Rows. For a list item it is inserted before
        /// the resultNumber-th (0-based) row that contains a CustomLabel column. For example, with
        /// label rows at indexes 1, 4 and 6 and resultNumber 1, the row goes in at index 4. If
        /// there are fewer matching rows, the row is not added.
        /// </summary>
        private void AddHiddenLabel(RowItem row, bool listItem = false, int resultNumber = 0)
        {
            if (!listItem)
            {
                Rows.Add(row);
                return;
            }

            var count = -1;
            for (var i = 0; i < Rows.Count; i++)
            {
                if (Rows[i].Columns.Any(j => j.Type == ToolType.CustomLabel))
                {
                    count++;
                    if (count == resultNumber)
                    {
                        Rows.Insert(i, row);
                        // Jumping i to Rows.Count ends the scan at the first insert. Otherwise the
                        // shifted matched row at i + 1 would be visited and counted again.
                        i = Rows.Count;
                    }
                }
            }
        }

        /// <summary>
        /// Lists every AttachmentType except GpsPosition and None by its display name. The picked
        /// name is mapped back to its type. Cancel, or any text that is not one of the names, skips
        /// capture but is still logged.
        /// </summary>
        public async Task ShowAttachments(ToolItem tool)
        {
            try
            {
                var actions = new Dictionary<AttachmentType, string>();
                foreach (AttachmentType attachmentType in Enum.GetValues(typeof(AttachmentType)))
                {
                    if (attachmentType == AttachmentType.GpsPosition || attachmentType == AttachmentType.None)
                        continue;

                    actions[attachmentType] = attachmentType.GetName();
                }
                var actionResult = await Page.DisplayActionSheet(Resources.AddAttachment, Resources.Cancel, null, actions.Values.ToArray());

                var actionResultText = actionResult;

                if (actions.Values.Contains(actionResultText))
                {
                    var attachmentType = actions.Single(i => i.Value == actionResultText).Key;
                    // IsLoading is set around the capture so the page can show progress while
                    // media is taken or picked.
                    IsLoading = true;
                    await AddAttachment(attachmentType, tool);
                    IsLoading = false;
                }

                // This is logged with the error flag false on both the success and the cancel
                // paths.
                CrashesService.TrackInfo(null, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo),
                AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName, tool.ToolValue, tool.Type.ToString(), false);
            }
            catch (Exception ex)
            {

                CrashesService.TrackInfo(ex, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo),
                AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName, tool.ToolValue, tool.Type.ToString(), true);
                UserDialogs.Instance.Toast(Resources.QrCodeFailed);
            }
        }

        /// <summary>
        /// The five media and file types go through GetAttachment and into the tool's list. Audio
        /// uses the recorder, which adds its own result. Any other type does nothing.
        /// </summary>
        private async Task AddAttachment(AttachmentType attachmentType, ToolItem tool)
        {
            switch (attachmentType)
            {
                case AttachmentType.CameraPhoto:
                case AttachmentType.GalleryPhoto:
                case AttachmentType.File:
                case AttachmentType.CameraVidoe:
                case AttachmentType.GalleryVidoe:
                    var attachment = await GetAttachment(attachmentType);
                    AddAttachmentToList(attachment, tool);
                    break;
                case AttachmentType.Audio:
                    await ShowAudioRecorderWindow(tool);
                    break;
            }
        }

        /// <summary>
        /// A null attachment (cancelled or failed capture) and a tool without an attachment list
        /// are both ignored. RefreshAttachments runs only after an actual add.
        /// </summary>
        private static void AddAttachmentToList(Attachment attachment, ToolItem tool)
        {
            if (attachment == null)
                return;

            if (tool.SelectedAttachments == null)
                return;

            tool.SelectedAttachments.Add(attachment);

            tool.RefreshAttachments();
        }

        /// <summary>
        /// Maps each capture type to its helper. Audio and every unlisted type return null, which
        /// AddAttachmentToList then ignores.
        /// </summary>
        private static async Task<Attachment> GetAttachment(AttachmentType attachmentType)
        {
            switch (attachmentType)
            {
                case AttachmentType.CameraPhoto:
                    return await GetCameraPhotoAttachment();
                case AttachmentType.GalleryPhoto:
                    return await GetGalleryPhotoAttachment();
                case AttachmentType.CameraVidoe:
                case AttachmentType.GalleryVidoe:
                    return await GetVideoAttachment(attachmentType);
                case AttachmentType.File:
                    return await GetFileAttachment();
                default:
                    return null;
            }
        }

        /// <summary>
        /// First tries the platform recorder through FileService. A non-null result is handled
        /// here: a cancelled one is ignored, otherwise the recorded file is loaded into bytes. A
        /// null result falls back to the modal RecordAudioPage, whose AudioRecorded event adds the
        /// attachment and closes the modal. In that path the method returns once the modal is open,
        /// so the attachment arrives later.
        /// </summary>
        private async Task ShowAudioRecorderWindow(ToolItem tool)
        {
            try
            {
                var audioResult = await FileService.Instance.OpenAudioRecorder();
                if (audioResult != null)
                {
                    if (!audioResult.IsCancelled)
                    {
                        var filePath = audioResult.FilePath;
                        var attachmentBytes = FileService.Load(filePath);
                        AddAttachmentToList(new Attachment(filePath, attachmentBytes), tool);
                    }
                }
                else
                {

                    var recordAudioPage = new RecordAudioPage(Page);
                    recordAudioPage.AudioRecorded += async (sender, args) =>
                      {
                          AddAttachmentToList(args, tool);
                          await NavigationManager.Instance.CloseModalPage();
                      };
                    await NavigationManager.Instance.OpenModalPage(recordAudioPage);
                }

                // On the modal path this is logged when the page opens, not when the recording
                // finishes.
                CrashesService.TrackInfo(null, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo));
            }
            catch (Exception ex)
            {
                CrashesService.TrackInfo(ex, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo), null, null, null, null, true);
                UserDialogs.Instance.Toast(Resources.AudioFailed);
            }
        }

        /// <summary>
        /// A null scan leaves ToolValue unchanged. Any other scan is trimmed into ToolValue.
        /// ButtonCommand then runs with the tool's list position only when executeAction is set and
        /// the raw scan is non-empty.
        /// </summary>
        public async Task ShowQrCodeWindow(ToolItem tool, bool executeAction)
        {
            try
            {
                var barcodeReaderPage = await FileService.Instance.OpenBarcodeReader();
                if (barcodeReaderPage != null)
                {
                    tool.ToolValue = barcodeReaderPage.SafeTrim();
                    if (executeAction && !string.IsNullOrEmpty(barcodeReaderPage))
                    {
                        await ButtonCommand(tool.ToolId, null, tool.IsListItem, tool.ListIndex);
                    }
                }

                CrashesService.TrackInfo(null, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo), AppBase.AppItem.AddoAppName,
                AppBase.PageItem.AddoPageName, tool.ToolValue, tool.Type.ToString(), false);
            }
            catch (Exception ex)
            {
                CrashesService.TrackInfo(ex, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo),
                AppBase.AppItem.AddoAppName, AppBase.PageItem.AddoPageName, tool.ToolValue, tool.Type.ToString(), true);
                UserDialogs.Instance.Toast(Resources.QrCodeFailed);
            }
        }

        /// <summary>
        /// Requires both an available camera and photo-capture support; otherwise it shows a toast
        /// and returns null. A null media file, as when the user backs out, also yields null. Any
        /// exception is logged, a toast is shown, and null is returned.
        /// </summary>
        private static async Task<Attachment> GetCameraPhotoAttachment()
        {
            Attachment result = null;
            try
            {
                await CrossMedia.Current.Initialize();

                if (CrossMedia.Current.IsCameraAvailable && CrossMedia.Current.IsTakePhotoSupported)
                {
                    var photoOptions = new StoreCameraMediaOptions();

                    // The photo is read fully into memory before the temporary file is
                    // deleted. The delete comes after the stream is disposed, so the file is not
                    // still open when it is removed.
                    using (var mediaFile = await CrossMedia.Current.TakePhotoAsync(photoOptions))
                    {
                        if (mediaFile != null)
                        {
                            using (var ms = new MemoryStream())
                            {
                                using (var mediaStream = mediaFile.GetStream())
                                {
                                    await mediaStream.CopyToAsync(ms);
                                }
                                // ToArray takes the bytes after the copy has completed, so the
                                // Attachment holds the whole photo independent of the file.
                                var content = ms.ToArray();
                                result = new Attachment(mediaFile.Path, content);
                            }

                            FileService.Instance.Delete(mediaFile.Path);
                        }
                    }
                }
                else
                {
                    UserDialogs.Instance.Toast(Resources.CameraUnavailable);
                }

                CrashesService.TrackInfo(null, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo));
            }
            catch (Exception ex)
            {
                CrashesService.TrackInfo(ex, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo), null, null, null, null, true);
                UserDialogs.Instance.Toast(Resources.CameraPhotoFailed);
            }
            return result;
        }

        /// <summary>
        /// Follows the same read-then-delete pattern as the camera photo, but needs only pick-photo
        /// support.
        /// </summary>
        private static async Task<Attachment> GetGalleryPhotoAttachment()
        {
            Attachment result = null;
            try
            {
                await CrossMedia.Current.Initialize();

                if (CrossMedia.Current.IsPickPhotoSupported)
                {
                    using (var mediaFile = await CrossMedia.Current.PickPhotoAsync())
                    {
                        if (mediaFile != null)
                        {
                            using (var ms = new MemoryStream())
                            {
                                using (var mediaStream = mediaFile.GetStream())
                                {
                                    await mediaStream.CopyToAsync(ms);
                                }
                                var content = ms.ToArray();

                                result = new Attachment(mediaFile.Path, content);
                            }

                            FileService.Instance.Delete(mediaFile.Path);
                        }
                    }
                }
                else
                {
                    UserDialogs.Instance.Toast(Resources.PhotoGalleryUnavailable);
                }

                CrashesService.TrackInfo(null, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo));
            }
            catch (Exception ex)
            {
                CrashesService.TrackInfo(ex, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo), null, null, null, null, true);
                UserDialogs.Instance.Toast(Resources.GalleryPhotoFailed);
            }
            return result;
        }

        /// <summary>
        /// The support check depends on the type: CameraVidoe needs take-video support and an
        /// available camera, while GalleryVidoe needs only pick-video support. An unsupported case
        /// in either mode shows the CameraUnavailable toast.
        /// </summary>
        private static async Task<Attachment> GetVideoAttachment(AttachmentType attachmentType)
        {
            Attachment result = null;
            try
            {
                await CrossMedia.Current.Initialize();

                var videoSupported = attachmentType == AttachmentType.CameraVidoe ?
                    CrossMedia.Current.IsTakeVideoSupported :
                    CrossMedia.Current.IsPickVideoSupported;

                if (videoSupported && (attachmentType != AttachmentType.CameraVidoe || CrossMedia.Current.IsCameraAvailable))
                {
                    var mediaFile = attachmentType == AttachmentType.CameraVidoe ?
                        await CrossMedia.Current.TakeVideoAsync(new StoreVideoOptions()) :
                        await CrossMedia.Current.PickVideoAsync();

                    if (mediaFile != null)
                    {
                        // The attachment bytes come from FileService.ConvertVideo, not from the
                        // raw stream. A null conversion yields no attachment, but the source file
                        // is still deleted.
                        var content = FileService.Instance.ConvertVideo(mediaFile.Path);
                        if (content != null)
                        {
                            result = new Attachment(mediaFile.Path, content);
                        }
                        FileService.Instance.Delete(mediaFile.Path);
                    }
                }
                else
                {
                    UserDialogs.Instance.Toast(Resources.CameraUnavailable);
                }
            }
            catch (Exception ex)
            {
                // Errors here are printed through PrintError, not reported to CrashesService as in
                // the other capture helpers.
                ex.PrintError();
                UserDialogs.Instance.Toast(Resources.CameraVideoFailed);
            }

            return result;
        }

        /// <summary>
        /// Returns whatever Attachment the FileService picker produces, including null. On iOS the
        /// picker opens only after a 500 ms wait.
        /// </summary>
        private static async Task<Attachment> GetFileAttachment()
        {
            Attachment result = null;
            try
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    await Task.Delay(500);
                }
                result = await FileService.Instance.OpenFilePicker();
                CrashesService.TrackInfo(null, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo));
            }
            catch (Exception ex)
            {
                CrashesService.TrackInfo(ex, Common.Extensions.Functions.ToDictionary(CloudClient.Instance.ConnectionInfo), null, null, null, null, true);
                UserDialogs.Instance.Toast(Resources.SendFileFailed);
            }

            return result;
        }

        /// <summary>
        /// Builds a local path under an "Attachments" folder for the attachment's file name. The
        /// content is written only when that path is non-empty, and the path is returned either
        /// way.
        /// </summary>
        private static string SaveAttachment(Attachment attachment)
        {
            var filePath = CommonOperations.GetLocalTargetPath(attachment.FileName, "Attachments");
            if (!string.IsNullOrEmpty(filePath))
            {
                FileService.Save(filePath, attachment.Content);
            }
            return filePath;
        }

        /// <summary>
        /// Opens the risk category selection page, handing it this view model and the tool.
        /// </summary>
        public void ChooseRiskCategoryItem(RiskCategoryItem oldRiskCategoryItem, CustomTool customTool)
        {
            NavigationManager.Instance.OpenPage(new RiskCategorySelectPageNew(Page, this, customTool), true);
        }

        /// <summary>
        /// Scans every column of every row for a tool whose ToolId equals the risk tool's ToolName.
        /// A match is updated only when the source tool has a non-null SelectedRiskControls. In
        /// that case the match's list is cleared, refilled with the given items through
        /// AddRiskCategoryItem, and its ToolValue is copied. The method returns true whether or not
        /// anything matched. The cast throws if ToolProperties is not a
        /// WelralinRiskElementControlTool.
        /// </summary>
        public bool SetRiskCategoryItem(List<RiskCategoryItem> rskCategoryItems, CustomTool customTool)
        {
            var param = (WelralinRiskElementControlTool)customTool.ToolProperties;

            foreach (var column in Rows)
            {
                foreach (var subitem in column.Columns)
                {
                    if (subitem.CustomToolItem.ToolId == param.ToolName)
                    {
                        if (customTool.CustomToolItem?.SelectedRiskControls != null)
                        {
                            // This creates the list when it is missing, so the Clear and the adds
                            // below have a target.
                            subitem.CustomToolItem.SelectedRiskControls = subitem.CustomToolItem?.SelectedRiskControls ?? new List<RiskCategoryItem>();
                            subitem.CustomToolItem?.SelectedRiskControls.Clear();
                            subitem.CustomToolItem.ToolValue = customTool.CustomToolItem?.ToolValue;
                            foreach (var item in rskCategoryItems)
                            {
                                subitem.CustomToolItem?.AddRiskCategoryItem(item);
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Prompts for a number prefilled with DisplayNumber. Input counts as valid when it is
        /// empty or parses as a double under the current culture, so whether "1,5" or "1.5" is
        /// accepted depends on the device settings. The text is returned unparsed, so callers must
        /// still convert it.
        /// </summary>
        public async Task<PromptResult> GetNumberValue(WelralinNumberBoxTool numberBoxTool)
        {
            var boxProps = new PromptConfig
            {
                Text = numberBoxTool.DisplayNumber.ToString(),
                Title = numberBoxTool.ToolTitle,
                CancelText = Resources.Cancel,
                OkText = Resources.OK,
                InputType = InputType.DecimalNumber
            };

            // The handler sets IsValid on each edit, and that flag decides whether the prompt's OK
            // action is enabled.
            boxProps.OnTextChanged += (args) =>
            {
                var text = args.Value.SafeTrim();
                args.IsValid = string.IsNullOrEmpty(text) || double.TryParse(text, out _);
            };

            // ConfigureAwait(true) resumes on the captured context, so callers continue on the UI
            // thread.
            return await UserDialogs.Instance.PromptAsync(boxProps).ConfigureAwait(true);
        }

        /// <summary>
        /// Works like GetNumberValue but validates with DateTime.TryParse on a default keyboard.
        /// Empty input is valid, and the result text is returned unparsed.
        /// </summary>
        public async Task<PromptResult> GetDateForTest(string dtValue, string title)
        {
            var boxProps = new PromptConfig
            {
                Text = dtValue,
                Title = title,
                CancelText = Resources.Cancel,
                OkText = Resources.OK,
                InputType = InputType.Default
            };

            boxProps.OnTextChanged += (args) =>
            {
                var text = args.Value.SafeTrim();
                args.IsValid = string.IsNullOrEmpty(text) || DateTime.TryParse(text, out _);
            };

            return await UserDialogs.Instance.PromptAsync(boxProps).ConfigureAwait(true);
        }

        /// <summary>
        /// For every tool whose name matches, sets ToolValue from the selected item's entry keyed
        /// by BindingName. The value is null when nothing is selected or the key is absent.
        /// ActionCommand runs only when there is a selection. As an async void method it cannot be
        /// awaited, and exceptions from ActionCommand are not returned to the caller.
        /// </summary>
        public async void AutoCompleteCommand(WelralinSearchBoxTool properties, AutoCompleteView2 autoCompleteView)
        {
            foreach (var column in Rows)
            {
                foreach (var subitem in column.Columns)
                {
                    if (subitem.ToolProperties.ToolName == properties.ToolName)
                    {
                        var customToolItem = subitem.CustomToolItem;
                        customToolItem.ToolValue = autoCompleteView.SelectedItem?.Where(i => i.Key == properties.BindingName).Select(i => i.Value).FirstOrDefault();
                        if (autoCompleteView.SelectedItem != null && (WelralinSearchBoxTool)subitem.ToolProperties != null)
                        {
                            // DbOption is narrowed with Convert.ToInt16, which throws
                            // OverflowException for values outside the Int16 range.
                            await ActionCommand(subitem, properties.BackEndLogic, customToolItem.IsListItem, customToolItem.ListIndex, dbOption: Convert.ToInt16(properties.DbOption));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The direct cast throws for a wrong ToolProperties type. The null check only guards
        /// against missing properties. The tool's list position is passed to ActionCommand.
        /// </summary>
        public async void SearchBox2Command(CustomTool tool)
        {
            var properties = (WelralinSearchBox2Tool)tool.ToolProperties;
            if (properties != null)
            {
                await ActionCommand(tool, properties.BackEndLogic, tool.CustomToolItem.IsListItem, tool.CustomToolItem.ListIndex, dbOption: properties.DbOption);
            }
        }

        /// <summary>
        /// Going through the IComboBox interface lets any combo tool type share this path to
        /// ActionCommand with its back-end logic and DbOption.
        /// </summary>
        public async void ComboBoxCommand(CustomTool tool)
        {
            var properties = (IComboBox)tool.ToolProperties;
            if (properties != null)
            {
                await ActionCommand(tool, properties.BackEndLogic, tool.CustomToolItem.IsListItem, tool.CustomToolItem.ListIndex, dbOption: properties.DbOption);
            }
        }
    }
}
