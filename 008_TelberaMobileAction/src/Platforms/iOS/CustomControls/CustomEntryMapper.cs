/*
 * Styles a CustomEntry's native UITextField on iOS. The layer takes the control's corner radius,
 * border width and border color, and invisible 10-point views on both sides inset the text. Map
 * ignores every other element type, so it can run from a mapper shared by all entries.
 */
using Telbera.MobileAction.Common_Features;
using Telbera.MobileAction.Extensions;
using CoreGraphics;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using UIKit;

namespace Telbera.MobileAction.Platforms.iOS.CustomControls
{
    public static class CustomEntryMapper
    {
        public static void Map(IElementHandler handler, IElement view)
        {
            if (view is CustomEntry)
            {
                // Both casts throw if the handler isn't an EntryHandler, because only the view's
                // type is checked.
                var element = (EntryHandler)handler;
                var editor = (CustomEntry)view;

                UpdateBackground(element.PlatformView, editor);

                // Set padding for left and right
                var paddingView = new UIView(new CGRect(0, 0, 10, 0));
                element.PlatformView.LeftView = paddingView;
                // Always mode keeps the spacer in place whether or not the field is being edited.
                element.PlatformView.LeftViewMode = UITextFieldViewMode.Always;

                var paddingViewRight = new UIView(new CGRect(0, 0, 10, 0));
                element.PlatformView.RightView = paddingViewRight;
                element.PlatformView.RightViewMode = UITextFieldViewMode.Always;
            }
        }

        private static void UpdateBackground(UITextField control, CustomEntry entry)
        {
            if (control is not null)
            {
                control.Layer.CornerRadius = entry.CornerRadius;
                control.Layer.BorderWidth = entry.BorderThickness;
                control.Layer.BorderColor = entry.BorderColor.ToCGColor();
                control.BorderStyle = UITextBorderStyle.Line;
            }
        }
    }
}
