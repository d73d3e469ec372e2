/*
 * Decides, for one custom tool and one phase (before or after execution), which configured custom
 * messages to show and whether the caller's flow may go on. It builds an action request and, if
 * the tool's backend logic belongs to this phase, runs it through the cloud client to get fresh
 * parameters. It then walks the message list, showing each message of this phase whose bindings
 * match those parameters, and may navigate through GoToNextPage. The flag isGo carries the
 * outcome, and the walk stops at the first message that clears it.
 */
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
        /// Returns true unless a shown message holds the flow back. The method does nothing and
        /// returns true when the tool has no custom messages, has none for this phase, or has
        /// ShowCustomMessage off. onlyOnSuccess limits the shown messages to PageForward, and skips
        /// every other type.
        /// </summary>
        private async Task<bool> ExecuteCustomMessage(CustomTool tool, bool executeAfter, List<ActionReturnResult> results, bool listItem, int resultNumber,
            bool onlyOnSuccess = false, bool isActionButton = false)
        {
            // Starts true, so a tool with no matching message lets the caller continue.
            var isGo = true;

            // executeAfter picks which phase flag is checked: HasAfterExecution for the after
            // phase, HasBeforeExecution for the before phase.
            if (tool?.CustomToolItem?.CustomMessages != null &&
                (executeAfter ? tool.CustomToolItem.CustomMessages.HasAfterExecution : tool.CustomToolItem.CustomMessages.HasBeforeExecution) &&
                (tool.CustomToolItem?.CustomMessages?.ShowCustomMessage).GetValueOrDefault())
            {
                List<ActionParameter> lstParameters = new List<ActionParameter>();
                // The request built from DbOption and BackendLogic supplies the default
                // parameters. It is also handed to GoToNextPage later, together with any backend
                // results.
                var request = await GetActionRequest(tool.CustomToolItem.CustomMessages.DbOption, listItem, resultNumber, false, results,
                     tool.CustomToolItem.CustomMessages.BackendLogic);

                // Without a backend call in this phase, the message bindings are checked against
                // the request's own parameters.
                lstParameters = request.Parameters;

                var response = new ActionResponse();

                //Get the return results from backend execution
                if (executeAfter ? (tool.CustomToolItem.CustomMessages.RunScriptAfter && !string.IsNullOrEmpty(tool.CustomToolItem.CustomMessages.BackendLogic)) :
                                 (!tool.CustomToolItem.CustomMessages.RunScriptAfter && !string.IsNullOrEmpty(tool.CustomToolItem.CustomMessages.BackendLogic)))
                {
                    // The backend runs only when BackendLogic is non-empty and RunScriptAfter
                    // matches the phase. For example, RunScriptAfter true with executeAfter false
                    // skips the call, and the request parameters are used as they are.
                    response = await CloudClient.Instance.GetActionResponse(request);
                    // If the response has no results, lstParameters keeps the request's
                    // parameters.
                    if (QuickAccess.NoCloudError(Page, response))
                    {
                        if (response?.Results?.Count > 0)
                        {
                            // Only the first result's parameters are used for matching and text
                            // substitution.
                            lstParameters = response.Results[0].ActionParameters;
                        }
                    }
                    else
                    {
                        // A null list makes the message loop below skip entirely, so isGo stays at
                        // its current value of true.
                        lstParameters = null;
                    }
                }


                // Messages are visited in list order, so an earlier match can end the walk before
                // a later one is checked.
                if (lstParameters != null)
                {
                    //Identify the right message status
                    foreach (var messageStatus in tool.CustomToolItem.CustomMessages.Messages)
                    {
                        // A message runs only if its own ExecuteAfter flag matches the phase and
                        // IsCriteriaMatch accepts its bindings against the current parameters.
                        if (messageStatus?.Message != null && (executeAfter ? messageStatus.Message.ExecuteAfter : !messageStatus.Message.ExecuteAfter) &&
                            QuickAccess.IsCriteriaMatch(messageStatus.Bindings, lstParameters))
                        {
                            switch (messageStatus.Message.MessageType)
                            {
                                case Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Banner:
                                    // Banner and Modal differ only in the type passed to
                                    // DisplayConfirmation. Without a confirmation text, neither
                                    // shows anything and isGo is left unchanged.
                                    if (!string.IsNullOrEmpty(messageStatus.Message.ConfirmationMsg) && !onlyOnSuccess)
                                    {
                                        // Cleared before asking, so a Cancel answer stops the
                                        // flow. Only an accepted dialog can set it again, from
                                        // GoToNextPage.
                                        isGo = false;
                                        if (await Page.DisplayConfirmation(messageStatus.Message.Title,
                                          CustomTool.GetParameterText(string.Empty, messageStatus.Message.ConfirmationMsg, lstParameters, this, null, false), messageStatus.Message.AcceptButton,
                                          messageStatus.Message.CancelButton, Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.Banner))
                                        {
                                            // Placeholders in the message text are filled from
                                            // lstParameters by GetParameterText before it is
                                            // shown.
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
                                    // Flash leaves isGo unchanged unless DisplayDialogBox returns
                                    // true. In that case the navigation result decides.
                                    if (!onlyOnSuccess)
                                    {
                                        // FlashTimeOut and DialogType are passed through to the
                                        // dialog, and ButtonOne is its only button label.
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
                                            // Unlike Flash, an accepted Toast always stops the
                                            // flow, whatever GoToNextPage returns.
                                            isGo = false;
                                            await GoToNextPage(messageStatus.Message.NextPage, tool, string.Empty, listItem, resultNumber, isActionButton, 0, request, response?.Results);
                                        }
                                    }
                                    break;
                                case Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.MessageType.PageForward:
                                    // PageForward is the reverse of the other types: it is shown
                                    // only in the onlyOnSuccess pass.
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

                            // Stops at the first message that clears isGo, so no later matching
                            // message is shown.
                            if (!isGo)
                                break;
                        }
                    }
                }
            }

            // The result is true if no matching message cleared the flag, or if the last
            // navigation returned true.
            return isGo;
        }

        /// <summary>
        /// Callback signature that receives a tool id and a flag saying whether that tool has a
        /// value.
        /// </summary>
        public delegate void EvaluationSet(string toolId, bool hasValue);
    }
}
