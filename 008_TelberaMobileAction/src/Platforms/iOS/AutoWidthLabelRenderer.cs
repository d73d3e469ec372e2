#if IOS
using Microsoft.Maui.Controls.Compatibility.Platform.iOS;
using Microsoft.Maui.Controls.Platform;

namespace Telbera.MobileAction.Platforms.iOS;

public class AutoWidthLabelRenderer : LabelRenderer
{
    protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
    {
        base.OnElementChanged(e);

        Control.Lines = 1;
        Control.AdjustsFontSizeToFitWidth = true;
    }
}
#endif
