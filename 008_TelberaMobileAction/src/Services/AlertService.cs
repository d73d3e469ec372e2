/*
 * Shows a DialogMessage popup and turns the user's choice into an awaitable bool. A
 * TaskCompletionSource is completed by the dialog's ShowConfirmation event, while the popup itself
 * is shown on the main page's dispatcher.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Controls;
using CommunityToolkit.Maui.Views;

namespace Telbera.MobileAction.Services;

public class AlertService
{
    private static AlertService _instance;

    private AlertService()
    {
    }

    public static AlertService Instance => _instance ?? (_instance = new AlertService());

    public async Task<bool> DisplayAlertMsg(string title, string message, string confirmationButton = null,
        string cancelButton = null, MessageType messageType = MessageType.Message)
    {
        var tcs = new TaskCompletionSource<bool>();
        var dialog = new DialogMessage
        {
            MessageType = messageType,
            Title = title,
            Message = message,
            ConfirmationButtonText = confirmationButton,
            CancelButtonText = cancelButton
        };

        // A null confirmation counts as false. TrySetResult keeps a second event from throwing
        // once the task is already completed.
        dialog.ShowConfirmation += (sender, confirmed) => { tcs.TrySetResult(confirmed != null && confirmed.Value); };

        Application.Current.MainPage.Dispatcher.Dispatch(() => { Application.Current.MainPage.ShowPopup(dialog); });

        return await tcs.Task;
    }
}
