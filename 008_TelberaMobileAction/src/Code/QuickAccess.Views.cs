/*
 * Checks cloud replies for errors and tells the user about them. It also reads a signature pad's
 * drawing as PNG bytes, turns a button's message settings into a CustomMessages set, and lists the
 * media names that the columns of a page's rows refer to. The three NoCloudError overloads return
 * true when they find no error. The ActionResponse overload hands its first result's parameters on
 * to the parameter-list overload. Most alerts are queued on the main thread, and the method
 * returns without waiting for them. Service-mode state is read from CloudClient.Instance, and the
 * online state used for success texts comes from DeviceService.Instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.IO;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Xamarin.Essentials;
using System.ComponentModel;
using Telbera.Common.Extensions;
using Telbera.MobileAction.DataModels.DocBox;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.ViewModels;
using Telbera.MobileAction.Views;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using SignaturePad.Forms;
using System.Threading.Tasks;
using Telbera.MobileAction.DataModels;
using Telbera.Common.Controls;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// The helpers that take the app's pages, view models and tools.
    /// </summary>
    public static partial class QuickAccess
    {
        /// <summary>
        /// Returns true when the reply has no error. A failed reply shows its ErrorMessage, or the
        /// generic cloud error when that is empty, and returns false. A successful reply with
        /// Results is judged by the parameter-list overload. A successful reply without Results
        /// counts as an error unless skipError is set.
        /// </summary>
        public static bool NoCloudError(MasterDetailMainPage page, ActionResponse actionResponse, bool skipError = false)
        {
            if (actionResponse.IsSuccess)
            {
                if (actionResponse?.Results != null)
                {
                    foreach (var result in actionResponse.Results)
                    {
                        // The return inside the loop means only the first result's parameters are
                        // checked. With an empty Results list the loop does nothing and control
                        // reaches the final return.
                        return NoCloudError(page, result.ActionParameters, skipError);
                    }
                }
                else
                {
                    if (!skipError)
                    {
                        // Queues the alert on the main thread so the check can be called from any
                        // thread; false is returned at once, before the alert shows.
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            page.DisplayAlert(Properties.Resources.CloudError, Properties.Resources.UnexpectedCloudError, Properties.Resources.Cancel);
                        });

                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                var errMessage = actionResponse.ErrorMessage;
                errMessage = !string.IsNullOrEmpty(errMessage) ? errMessage : Properties.Resources.UnexpectedCloudError;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // The alert is left out while the client is in service mode. Separately, a
                    // reply flagged IsServiceModeOn logs the user out of service mode. Both run
                    // inside the queued action, so they see the state at the time it runs.
                    if (CloudClient.Instance.IsServiceModeOn is false)
                    {
                        page.DisplayAlert(Properties.Resources.CloudError, errMessage, Properties.Resources.Cancel);
                    }

                    if (actionResponse.IsServiceModeOn)
                    {
                        page.MainViewModel.ServiceModeLogout();
                    }
                });
                return false;
            }

            // Reached only when IsSuccess held and Results was a non-null empty list, so this
            // gives true.
            return actionResponse?.IsSuccess ?? false;
        }

        /// <summary>
        /// Returns false when the list is null or holds a parameter whose FieldName equals
        /// CloudError. That parameter's FieldValue is shown, or the generic message when it is
        /// empty. Otherwise the method returns true.
        /// </summary>
        public static bool NoCloudError(MasterDetailMainPage page, List<ActionParameter> parameters, bool skipError = false)
        {
            if (parameters != null)
            {
                if (parameters.Any(e => e.FieldName == CloudError))
                {
                    // When several error parameters are present, the first one's value is shown.
                    var errorMsg = parameters.FirstOrDefault(e => e.FieldName == CloudError)?.FieldValue;
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        page.DisplayAlert(Properties.Resources.Error, !string.IsNullOrEmpty(errorMsg) ? errorMsg : Properties.Resources.UnexpectedCloudError, Properties.Resources.Cancel);
                    });

                    return false;
                }
            }
            else
            {
                // A null list counts as an error and shows the generic message as both title and
                // text.
                page.DisplayAlert(Properties.Resources.UnexpectedCloudError, Properties.Resources.UnexpectedCloudError, Properties.Resources.Cancel);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null status counts as no error and returns true. Otherwise the result is IsSuccess,
        /// and a failed status raises the same alert and service-mode logout as a failed
        /// ActionResponse.
        /// </summary>
        public static bool NoCloudError(MasterDetailMainPage page, ServiceModeStatus serviceModeStatus, bool skipError = false)
        {
            if (serviceModeStatus != null)
            {
                var errMessage = serviceModeStatus?.Message;
                if (serviceModeStatus?.IsSuccess == false)
                {
                    errMessage = !string.IsNullOrEmpty(errMessage) ? errMessage : Properties.Resources.UnexpectedCloudError;
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        if (CloudClient.Instance.IsServiceModeOn is false)
                        {
                            page.DisplayAlert(Properties.Resources.CloudError, errMessage, Properties.Resources.Cancel);
                        }

                        if (serviceModeStatus.IsServiceModeOn)
                        {
                            page.MainViewModel.ServiceModeLogout();
                        }
                    });
                }

                return serviceModeStatus?.IsSuccess ?? false;
            }

            return true;
        }

        /// <summary>
        /// Returns the signature pad's drawing as PNG bytes. It returns null when the tool has no
        /// signature pad or the pad gives no stream.
        /// </summary>
        public static async Task<byte[]> GetSignatureData(CustomTool customTool)
        {
            if (customTool?.SignatureTool != null)
            {
                // The direct cast requires SignatureTool to be an ExtendedSignaturePadView.
                var ctrl = (ExtendedSignaturePadView)customTool.SignatureTool;
                if (ctrl != null)
                {
                    var stream = await ctrl.GetImageStreamAsync(SignatureImageFormat.Png);
                    byte[] imageBytes = null;
                    if (stream != null)
                    {
                        using (var br = new BinaryReader(stream))
                        {
                            // Rewinds to the start so that all Length bytes are read; disposing
                            // the reader also closes the image stream.
                            br.BaseStream.Position = 0;
                            imageBytes = br.ReadBytes((int)stream.Length);
                        }
                    }

                    return imageBytes;
                }
            }

            return null;
        }

        /// <summary>
        /// Builds the dialogs a button shows. Messages from two sources go into one list: the
        /// ListMessages text, and the older ConfirmationMsg and ShowMessageBox settings, which are
        /// used when UpdatedToLatest is false. ShowCustomMessage tells callers whether the set
        /// applies.
        /// </summary>
        public static CustomMessages GetCustomMessages(WelralinButtonTool button, CustomPageViewModel viewModel)
        {
            // With no ListMessages this default instance is kept, and a message list is supplied
            // below only if an older-style message is added.
            var messages = new CustomMessages();
            if (!string.IsNullOrEmpty(button.ListMessages))
            {
                // The operation settings are copied only when ListMessages is present.
                messages = new CustomMessages
                {
                    BackendLogic = button.OperationBackendLogic,
                    DbOption = button.OperationDbOption,
                    RunScriptAfter = button.OperationExecuteAfter,
                    Messages = new List<MessageStatus>(),
                    ShowCustomMessage = true,
                };
                // A '^' separates message specs and an '@' separates the fields of one spec, in
                // the order the comment below lists. Empty specs, such as the one after a trailing
                // '^', are skipped.
                var listOfMessages = button.ListMessages.Split('^').ToList();
                if (listOfMessages.Count > 0)
                {
                    foreach (var seedMessage in listOfMessages)
                    {
                        if (!string.IsNullOrEmpty(seedMessage))
                        {
                            /// <summary>
                            /// executeAfter@messageType@
                            /// confirmationMsg@title@buttonOne@buttonTwo@confirmButton@buttonOneFunction@buttonTwoFunction@
                            /// bindingField:operator:compareValue:dataType:bracketValue,bindingField:operator:compareValue:dataType:bracketValue...
                            /// executeAfter=[true|false]
                            /// messageType=[MessageIndication|Confirmation|ActivityResult]
                            /// confirmationMsg=[string]
                            /// title=[string]
                            /// buttonOne=[string]
                            /// buttonTwo=[string]
                            /// confirmButton=[string]
                            /// buttonOneFunction=[LuName:KeyRef:PageName]
                            /// buttonTwoFunction=[LuName:KeyRef:PageName]
                            /// bindingField=[string]:operator=[=|[|]|[]]:compareValue=[string]:dataType=[Text|Integer|Numeric|Date|DateTime|Time|YesNo]
                            /// bracketValue=[None|Start|End]
                            /// </summary>
                            var messageParameterList = seedMessage.Split('@').ToList();
                            // Ten fields is the form without a dialog type, so the dialog is an
                            // AlertDialog. Fields 2 to 9 hold the message, title, two buttons,
                            // confirm button, the two NextPage parts and the binding conditions.
                            if (messageParameterList.Count == 10)
                            {
                                // A title of None, in any letter case, gives an empty title; the
                                // message and any other title pass through GetTranslatedText.
                                messages.Messages.Add(new MessageStatus
                                {
                                    Message = new ConfirmationMessageItem
                                    {
                                        ExecuteAfter = messageParameterList[0].ToBool(),
                                        MessageType = messageParameterList[1].ToEnum<MessageType>(MessageType.Confirmation),
                                        DialogType = MessageBoxType.AlertDialog,
                                        ConfirmationMsg = GetTranslatedText(messageParameterList[2]),
                                        Title = messageParameterList[3].Equals("None", StringComparison.OrdinalIgnoreCase) ? string.Empty : GetTranslatedText(messageParameterList[3]),
                                        ButtonOne = messageParameterList[4],
                                        ButtonTwo = messageParameterList[5],
                                        ConfirmButton = messageParameterList[6],
                                        NextPage = new NextPage(messageParameterList[7], messageParameterList[8], viewModel.AppBase.AppItem.AddoAppName),
                                    },
                                    Bindings = GetConditionList(messageParameterList[9])
                                });
                            }
                            else if (messageParameterList.Count >= 11)
                            {
                                // Eleven or more fields insert the dialog type at index 2 and
                                // shift the rest by one. With exactly 11 fields, field 10 holds
                                // the bindings and FlashTimeOut is 3. With 12 or more, field 10 is
                                // the timeout and field 11 the bindings; for example, a field 10
                                // of 2.5 gives FlashTimeOut 2.5. Any fields after 11 are ignored.
                                messages.Messages.Add(new MessageStatus
                                {
                                    Message = new ConfirmationMessageItem
                                    {
                                        ExecuteAfter = messageParameterList[0].ToBool(),
                                        MessageType = messageParameterList[1].ToEnum<MessageType>(MessageType.Confirmation),
                                        DialogType = messageParameterList[2].ToEnum<MessageBoxType>(MessageBoxType.AlertDialog),
                                        ConfirmationMsg = GetTranslatedText(messageParameterList[3]),
                                        Title = messageParameterList[4].Equals("None", StringComparison.OrdinalIgnoreCase) ? string.Empty : GetTranslatedText(messageParameterList[4]),
                                        ButtonOne = messageParameterList[5],
                                        ButtonTwo = messageParameterList[6],
                                        ConfirmButton = messageParameterList[7],
                                        NextPage = new NextPage(messageParameterList[8], messageParameterList[9], viewModel.AppBase.AppItem.AddoAppName),
                                        FlashTimeOut = messageParameterList.Count > 11 ? messageParameterList[10].ToDouble() : 3,
                                    },
                                    Bindings = messageParameterList.Count > 11 ? GetConditionList(messageParameterList[11]) : GetConditionList(messageParameterList[10])
                                });
                            }
                            else
                            {
                                // A spec with fewer than 10 fields turns ShowCustomMessage off for
                                // the whole set. Messages parsed from other specs stay in the
                                // list, and an older-style message added below sets the flag on
                                // again.
                                messages.ShowCustomMessage = false;
                            }
                        }
                    }
                }
                else
                {
                    messages.ShowCustomMessage = false;
                }
            }

            // Buttons not updated to the newer format also add messages from their own fields,
            // after any parsed from ListMessages.
            if (!button.UpdatedToLatest)
            {
                // The confirmation is a ButtonClick question with ExecuteAfter false, titled with
                // the Question resource. A button text of None becomes empty, and a confirm button
                // of None becomes ButtonOne. ButtonOne, ButtonTwo and SelectedConfirmationButton
                // must be non-null, since Equals is called on them.
                if (!string.IsNullOrEmpty(button.ConfirmationMsg))
                {
                    messages.ShowCustomMessage = true;
                    messages.Messages = messages.Messages ?? new List<MessageStatus>();

                    messages.Messages.Add(new MessageStatus
                    {
                        Message = new ConfirmationMessageItem
                        {
                            ExecuteAfter = false,
                            MessageType = MessageType.ButtonClick,
                            DialogType = MessageBoxType.AlertDialog,
                            ConfirmationMsg = button.ConfirmationMsg,
                            Title = Properties.Resources.Question,
                            ButtonOne = button.ButtonOne.Equals("None", StringComparison.OrdinalIgnoreCase) ? string.Empty : button.ButtonOne,
                            ButtonTwo = button.ButtonTwo.Equals("None", StringComparison.OrdinalIgnoreCase) ? string.Empty : button.ButtonTwo,
                            ConfirmButton = button.SelectedConfirmationButton.Equals("None", StringComparison.OrdinalIgnoreCase) ? "ButtonOne" : button.SelectedConfirmationButton,
                            NextPage = new NextPage(string.Empty, string.Empty, viewModel.AppBase.AppItem.AddoAppName)
                        },
                        Bindings = new List<BindingStatus>()
                    });
                }

                // The result message is an ActivityResult with ExecuteAfter true and the single
                // confirm button ButtonOne. Its text is MessageButton, or empty for None, and its
                // dialog type comes from the button's MessageBoxType.
                if (button.ShowMessageBox)
                {
                    messages.ShowCustomMessage = true;
                    messages.Messages = messages.Messages ?? new List<MessageStatus>();

                    // Without a CustomMessage, the text is the online or offline success resource.
                    // It is chosen by the connection state when the messages are built, not when
                    // they are shown.
                    var transactionSuccessfull = Common.Code.DeviceService.Instance.IsOnline ? Properties.Resources.TransactionSuccess : Properties.Resources.TransactionSuccessOffline;
                    /// MessageBoxType: AlertDialog = 0, ToastMessage = 1
                    /// executeAfter=true(boolean)
                    /// messageType=[MessageIndication|Confirmation|ActivityResult]
                    /// confirmationMsg=[string]
                    /// title=[string]
                    /// buttonOne=[string]
                    /// buttonTwo=None
                    /// confirmButton=ButtonOne
                    /// buttonOneFunction=[LuName:KeyRef:PageName]
                    /// buttonTwoFunction=[LuName:KeyRef:PageName]
                    /// bindingField=None
                    /// bracketValue=[None|Start|End]
                    messages.Messages.Add(new MessageStatus
                    {
                        Message = new ConfirmationMessageItem
                        {
                            ExecuteAfter = true,
                            MessageType = MessageType.ActivityResult,
                            DialogType = button.MessageBoxType,
                            ConfirmationMsg = string.IsNullOrEmpty(button.CustomMessage) ? transactionSuccessfull : button.CustomMessage,
                            Title = button.MessageHeader,
                            ButtonOne = button.MessageButton.Equals("None", StringComparison.OrdinalIgnoreCase) ? string.Empty : button.MessageButton,
                            ButtonTwo = string.Empty,
                            ConfirmButton = "ButtonOne",
                            NextPage = new NextPage(string.Empty, string.Empty, viewModel.AppBase.AppItem.AddoAppName)
                        },
                        Bindings = new List<BindingStatus>()
                    });
                }
            }

            // When both older-style settings apply, the confirmation comes before the result
            // message in the list.
            return messages;
        }

        /// <summary>
        /// Collects the media names that configured rows refer to, parsing each column's tool type
        /// and properties first. Names follow row order, then column order, and duplicates are
        /// kept. A null list or null Columns adds nothing.
        /// </summary>
        public static List<string> GetMediaNames(List<WelralinRowTool> rows)
        {
            var mediaNames = new List<string>();
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    if (row.Columns != null)
                    {
                        foreach (var column in row.Columns)
                        {
                            var toolType = column.AddoToolType.ToEnum<ToolType>();
                            var tool = RowItem.GetToolProperties(toolType, column.AddoToolProperty);
                            var mediaName = GetMediaName(toolType, tool);
                            if (!string.IsNullOrEmpty(mediaName))
                            {
                                mediaNames.Add(mediaName);
                            }
                        }
                    }
                }
            }

            return mediaNames;
        }

        /// <summary>
        /// Makes the same walk over rows whose columns already hold a parsed type and properties,
        /// so no parsing is needed.
        /// </summary>
        public static List<string> GetMediaNames(List<RowItem> rows)
        {
            var mediaNames = new List<string>();
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    if (row.Columns != null)
                    {
                        foreach (var column in row.Columns)
                        {
                            var mediaName = GetMediaName(column.Type, column.ToolProperties);
                            if (!string.IsNullOrEmpty(mediaName))
                            {
                                mediaNames.Add(mediaName);
                            }
                        }
                    }
                }
            }

            return mediaNames;
        }
    }
}
