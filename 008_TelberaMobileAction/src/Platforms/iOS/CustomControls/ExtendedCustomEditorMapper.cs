/*
 * Holds an iOS helper that applies an ExtendedCustomEditor's corner radius, border width and
 * border color to its UITextView layer and clips content to the rounded corners. A null control is
 * left alone.
 */
using Telbera.MobileAction.Common_Features;
using Telbera.MobileAction.Extensions;
using Foundation;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using UIKit;

namespace Telbera.MobileAction.Platforms.iOS.CustomControls
{
    public static class ExtendedCustomEditorMapper
    {
        private static void UpdateBackground(UITextView control, ExtendedCustomEditor editor)
        {
            if (control is not null)
            {
                control.Layer.CornerRadius = editor.CornerRadius;
                control.Layer.BorderWidth = editor.BorderThickness;
                control.Layer.BorderColor = editor.BorderColor.ToCGColor();
                control.ClipsToBounds = true;
            }
        }
    }
}
