using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.Views;
using Plugin.AudioRecorder;
using Plugin.Media;
using Xamarin.Essentials;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        /// <summary>
        /// Shows the configured custom messages for a tool, either before or after the action, and
        /// returns whether the caller should carry on. It returns true when no message applies.
        /// Only the first matching message that clears isGo stops the loop.
        /// </summary>
        private async Task<bool> ExecuteCustomMessage(CustomTool tool, bool executeAfter, List<ActionReturnResult> results, bool listItem, int resultNumber,
            bool onlyOnSuccess, bool isActionButton)
        {
            var isGo = true;

            // All three conditions must hold: messages exist, the phase (after or before) has
            // messages, and ShowCustomMessage is set. Otherwise the method returns true untouched.
            if (tool?.CustomToolItem?.CustomMessages != null &&
                (executeAfter ? tool.CustomToolItem.CustomMessages.HasAfterExecution : tool.CustomToolItem.CustomMessages.HasBeforeExecution) &&
                (tool.CustomToolItem?.CustomMessages?.ShowCustomMessage).GetValueOrDefault())
            {
                List<ActionParameter> lstParameters = new List<ActionParameter>();
                // The request parameters act as the fallback for criteria matching when no backend
                // logic runs for this phase.
                var request = await GetActionRequest(tool.CustomToolItem.CustomMessages.DbOption, tool.CustomToolItem.CustomMessages.BackendLogic, results,
                     listItem, resultNumber, false);

                lstParameters = request.Parameters;

                var response = new ActionResponse();

                //Get the return results from backend execution
                if (executeAfter ? (tool.CustomToolItem.CustomMessages.RunScriptAfter && !string.IsNullOrEmpty(tool.CustomToolItem.CustomMessages.BackendLogic)) :
                                 (!tool.CustomToolItem.CustomMessages.RunScriptAfter && !string.IsNullOrEmpty(tool.CustomToolItem.CustomMessages.BackendLogic)))
                {
                    response = await CloudClient.Instance.GetActionResponse(request);
                    if (QuickAccess.NoCloudError(Page, response))
                    {
                        if (response?.Results?.Count > 0)
                        {
                            // Only the first result's parameters are used for matching and text
                            // substitution, even when the backend returns several results.
                            lstParameters = response.Results[0].ActionParameters;
                        }
                    }
                    else
                    {
                        // A cloud error leaves lstParameters null, so no message is shown and the
                        // method returns true.
                        lstParameters = null;
                    }
                }


                if (lstParameters != null)
                {
                    //Identify the right message status
                    foreach (var messageStatus in tool.CustomToolItem.CustomMessages.Messages)
                    {
                        // A message matches only when its own ExecuteAfter flag agrees with this
                        // phase and its bindings match the current parameters.
                        if (messageStatus?.Message != null && (executeAfter ? messageStatus.Message.ExecuteAfter : !messageStatus.Message.ExecuteAfter) &&
                            QuickAccess.IsCriteriaMatch(messageStatus.Bindings, lstParameters))
                        {
                            switch (messageStatus.Message.MessageType)
                            {
                                case Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Banner:
                                    if (!string.IsNullOrEmpty(messageStatus.Message.ConfirmationMsg) && !onlyOnSuccess)
                                    {
                                        // Banner and Modal block by default. Cancelling the
                                        // confirmation leaves isGo false, and accepting hands the
                                        // decision to GoToNextPage.
                                        isGo = false;
                                        if (await Page.DisplayConfirmation(messageStatus.Message.Title,
                                          CustomTool.GetParameterText(string.Empty, messageStatus.Message.ConfirmationMsg, lstParameters, this, null, false), messageStatus.Message.AcceptButton,
                                          messageStatus.Message.CancelButton, Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Banner))
                                        {
                                            isGo = await GoToNextPage(messageStatus.Message.NextPage, tool, string.Empty, listItem, resultNumber, isActionButton, 0, request, response?.Results);
                                        }

                                    }
                                    break;
                                case Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Modal:
                                    if (!string.IsNullOrEmpty(messageStatus.Message.ConfirmationMsg) && !onlyOnSuccess)
                                    {
                                        isGo = false;
                                        if (await Page.DisplayConfirmation(messageStatus.Message.Title,
                                          CustomTool.GetParameterText(string.Empty, messageStatus.Message.ConfirmationMsg, lstParameters, this, null, false),
                                          messageStatus.Message.AcceptButton, messageStatus.Message.CancelButton, Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Modal))
                                        {
                                            isGo = await GoToNextPage(messageStatus.Message.NextPage, tool, string.Empty, listItem, resultNumber, isActionButton, 0, request, response?.Results);
                                        }
                                    }
                                    break;
                                case Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Flash:
                                    // Flash and Toast messages appear only when onlyOnSuccess is
                                    // false. The scanner passes true, so they never show during
                                    // scanning.
                                    if (!onlyOnSuccess)
                                    {
                                        if (await DisplayDialogBox(messageStatus.Message.Title,
                                                                   CustomTool.GetParameterText(string.Empty, messageStatus.Message.ConfirmationMsg, lstParameters, this, null, false),
                                                                   messageStatus.Message.ButtonOne, Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Flash, messageStatus.Message.DialogType, messageStatus.Message.FlashTimeOut))
                                        {
                                            isGo = await GoToNextPage(messageStatus.Message.NextPage, tool, string.Empty, listItem, resultNumber, isActionButton, 0, request, response?.Results);
                                        }
                                    }
                                    break;
                                case Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Toast:
                                    if (!onlyOnSuccess)
                                    {
                                        if (await DisplayDialogBox(messageStatus.Message.Title,
                                                                   CustomTool.GetParameterText(string.Empty, messageStatus.Message.ConfirmationMsg, lstParameters, this, null, false),
                                                                   messageStatus.Message.ButtonOne, Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Toast, messageStatus.Message.DialogType, messageStatus.Message.FlashTimeOut))
                                        {
                                            // Unlike the other types, an accepted Toast always
                                            // stops the loop and returns false, whatever
                                            // GoToNextPage returns.
                                            isGo = false;
                                            await GoToNextPage(messageStatus.Message.NextPage, tool, string.Empty, listItem, resultNumber, isActionButton, 0, request, response?.Results);
                                        }
                                    }
                                    break;
                                case Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.PageForward:
                                    // PageForward is the reverse case. It appears only when
                                    // onlyOnSuccess is true, as it is for scan results.
                                    if (onlyOnSuccess)
                                    {
                                        if (await DisplayDialogBox(messageStatus.Message.Title,
                                                                 CustomTool.GetParameterText(string.Empty, messageStatus.Message.ConfirmationMsg, lstParameters, this, null, false),
                                                                 messageStatus.Message.ButtonOne, Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.PageForward, messageStatus.Message.DialogType, messageStatus.Message.FlashTimeOut))
                                        {
                                            isGo = await GoToNextPage(messageStatus.Message.NextPage, tool, string.Empty, listItem, resultNumber, isActionButton, 0, request, response?.Results);
                                        }
                                    }
                                    break;
                            }

                            // Stops at the first message that cancelled or redirected. Later
                            // matching messages are not shown.
                            if (!isGo)
                                break;
                        }
                    }
                }
            }

            return isGo;
        }

        /// <summary>
        /// Opens a modal ZXing scanner page for the tool, asking for camera permission on Android
        /// first. Exceptions are tracked and reported as a toast.
        /// </summary>
        async Task ScanBarCode(ToolItem tool, bool executeAction)
        {
            try
            {
                await CrossMedia.Current.Initialize();

                if (CrossMedia.Current.IsCameraAvailable)
                {
                    var isAllowed = true;
                    // Only the Android permission is checked here. On other platforms isAllowed
                    // stays true.
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        var status = await Permissions.CheckStatusAsync<Permissions.Camera>();
                        // Only an explicit Denied status prompts the user. Any other status goes
                        // straight on to the scanner.
                        if (status == PermissionStatus.Denied)
                        {
                            isAllowed = false;
                            var allow = await Page.DisplayAlert(Resources.CameraPermission,
                                Resources.CameraQuestion, Resources.Settings, Resources.MaybeLater);

                            if (allow)
                            {
                                status = await Permissions.RequestAsync<Permissions.Camera>();
                                isAllowed = status == PermissionStatus.Granted;
                            }

                        }
                    }

                    if (isAllowed)
                    {
                        var scanPage = new ZXing.Net.Mobile.Forms.ZXingScannerPage()
                        {
                            Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 20, 0, 0) : new Thickness(),
                        };
                        var overlay = (ZXingDefaultOverlay)scanPage.Overlay;
                        if (tool.ScannerType == "Barcode")
                        {
                            overlay.TopText = Resources.BarCodeTopText;
                        }
                        else if (tool.ScannerType == "QR Code")
                        {
                            overlay.TopText = Resources.QrCodeTopText;
                        }
                        else
                        {
                            // Scanner types other than "Barcode" and "QR Code" get an empty top
                            // text.
                            overlay.TopText = "";
                        }
                        overlay.BottomText = Resources.QrCodeBottomText;
                        overlay.ShowFlashButton = true;

                        var cancelButton = new Button { Text = Resources.Cancel, HorizontalOptions = LayoutOptions.StartAndExpand, WidthRequest = 80 };
                        cancelButton.Clicked += async (sender, args) =>
                        {
                            await NavigationManager.Instance.CloseModalPage();
                        };

                        // Single() throws unless the default overlay holds exactly one Button, the
                        // torch button. That throw is caught below and shown as a QrCodeFailed
                        // toast.
                        var torchButton = overlay.Children.OfType<Button>().Single();
                        torchButton.Text = Resources.Flash;
                        torchButton.WidthRequest = 80;
                        // The torch button is moved into a row with Cancel at cell 0,0 of the
                        // overlay grid.
                        overlay.Children.Remove(torchButton);
                        overlay.Children.Add(new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Padding = new Thickness(5),
                            Children = { cancelButton, torchButton },
                            VerticalOptions = LayoutOptions.Start
                        }, 0, 0);

                        // Runs for every decoded code while analysing is on. The custom-message
                        // check runs in the after phase with onlyOnSuccess true, so only
                        // PageForward messages can appear.
                        scanPage.OnScanResult += (result) =>
                        {
                            // Stop scanning and dismiss modal page
                            this.scanResult = result.Text;
                            //Confirm if custom message must be displayed
                            ExecuteCustomMessage(tool, true, null, false, 0, true, false).ContinueWith((t0) =>
                            {
                                // A true result closes the scanner and evaluates the code. A false
                                // result turns analysing back on so the user can scan again.
                                if (t0.Result)
                                {
                                    IScannerResult qrCodeResult = result;
                                    // The torch is turned off before scanning stops, so the torch
                                    // setting does not keep the camera active.
                                    scanPage.IsScanningWithTorch = false; // torch setting overrides
                                    scanPage.IsScanning = false;
                                    // ContinueWith may run off the UI thread, so closing the modal
                                    // page and evaluating the result are moved onto the main
                                    // thread.
                                    Device.BeginInvokeOnMainThread(async () =>
                                    {
                                        await NavigationManager.Instance.CloseModalPage();

                                        EvaluateQrCodeResult(success: true, qrCodeResult);
                                    });
                                }
                                else
                                {
                                    //Restart scanning if custom message was not displayed
                                    scanPage.IsAnalyzing = true;
                                }
                            });
                        };

                        // Navigate to our scanner page
                        await NavigationManager.Instance.OpenModalPage(scanPage);
                    }
                }
                else
                {
                    // The camera check fails only in this branch. A denied permission returns
                    // silently, with no toast.
                    Acr.UserDialogs.UserDialogs.Instance.Toast(Resources.CameraUnavailable);
                }

                // Tracked as info, with the failure flag false, even when the scanner was not
                // opened.
                CrashesService.TrackInfo(null, Functions.ToDictionary(CloudClient.Instance.ConnectionInfo), AppBase.AppItem.WelralinAppName,
                    AppBase.PageItem.WelralinPageName, tool.ToolSecondValue, tool.Type.ToString(), false);
            }
            catch (Exception ex)
            {
                CrashesService.TrackInfo(ex, Functions.ToDictionary(CloudClient.Instance.ConnectionInfo), AppBase.AppItem.WelralinAppName,
                    AppBase.PageItem.WelralinPageName, tool.ToolSecondValue, tool.Type.ToString(), true);
                Acr.UserDialogs.UserDialogs.Instance.Toast(Resources.QrCodeFailed);
            }
        }

        /// <summary>
        /// Carries a tool id and whether that tool currently has a value.
        /// </summary>
        public delegate void EvaluationSet(string toolId, bool hasValue);
    }
}
