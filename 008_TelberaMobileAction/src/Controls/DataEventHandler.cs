/*
 * Declares the callback signature for data-request events, which carry
 * DataRequestedEventHandlerArgs.
 */
namespace Telbera.MobileAction.Controls
{
    public delegate void DataRequestedEventHandler(object sender, DataRequestedEventHandlerArgs args);
}
