/*
 * Carries a text to event handlers, which supply Result as a task yielding a list of
 * AutoCompleteItem entries.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Clients;

namespace Telbera.MobileAction.CustomControls;

public class DataRequestedEventHandlerArgs : EventArgs
{
    public string Text { get; set; }
    public Task<List<AutoCompleteItem>> Result { get; set; }

    public DataRequestedEventHandlerArgs(string text)
    {
        Text = text;
    }
}
