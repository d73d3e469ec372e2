/*
 * Delegate signature for data-request events, carrying the sender and
 * DataRequestedEventHandlerArgs.
 */
namespace Telbera.MobileAction.CustomControls;

public delegate void DataRequestedEventHandler(object sender, DataRequestedEventHandlerArgs args);
