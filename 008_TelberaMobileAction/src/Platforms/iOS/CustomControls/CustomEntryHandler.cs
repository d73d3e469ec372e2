/*
 * An Entry handler for iOS whose static mapper removes the native UITextField's built-in border,
 * and does nothing when the platform view is not a UITextField.
 */
using Foundation;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Handlers;
using UIKit;

namespace Telbera.MobileAction.Platforms.iOS.CustomControls
{
    public class CustomEntryHandler : EntryHandler
    {
        public static void MapCustomEntry(CustomEntryHandler handler, IEntry entry)
        {
            var nativeView = handler.PlatformView as UITextField;

            if (nativeView is not null)
            {
                nativeView.BorderStyle = UITextBorderStyle.None;
            }
        }
    }
}
