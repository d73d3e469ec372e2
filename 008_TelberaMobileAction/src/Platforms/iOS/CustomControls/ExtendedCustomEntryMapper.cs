/*
 * Styles the native iOS text field behind an ExtendedCustomEntry. Map acts only for that entry
 * type, casting the handler to EntryHandler to reach its UITextField; UpdateBackground then copies
 * corner radius, border thickness and border color onto the field's layer.
 */
using Telbera.MobileAction.Common_Features;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace Telbera.MobileAction.Platforms.iOS.CustomControls
{
    public static class ExtendedCustomEntryMapper
    {
        public static void Map(IElementHandler handler, IElement view)
        {
            if (view is ExtendedCustomEntry entry)
            {
                var nativeEntry = (EntryHandler)handler;

                UpdateBackground(nativeEntry.PlatformView, entry);
                var image = new UIKit.UIView(new CoreGraphics.CGRect(0, 0, 10, 0));
                UIKit.UIView paddingview = new UIKit.UIView(new CoreGraphics.CGRect(0, 0, 10, 0));
                // An empty view 10 points wide, shown in every mode, reserves space so text stops
                // short of the right border.
                nativeEntry.PlatformView.RightView = paddingview;
                nativeEntry.PlatformView.RightViewMode = UIKit.UITextFieldViewMode.Always;
            }
            
        }
        private static void UpdateBackground(UIKit.UITextField control, ExtendedCustomEntry entry)
        {
            if (control is null)
            {
                return;
            }

            control.Layer.CornerRadius = (float)entry.CornerRadius;
            control.Layer.BorderWidth = (float)entry.BorderThickness;
            control.Layer.BorderColor = entry.BorderColor.ToCGColor();
            control.BorderStyle = UIKit.UITextBorderStyle.Line;
        }

       
    }
}
