/*
 * A Shell renderer for iOS that keeps the default navigation bar tracker but wraps it in
 * CustomShellNavBarAppearanceTracker, which fixes the bar's height.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Handlers.Compatibility;
using Microsoft.Maui.Controls.Platform.Compatibility;

namespace Telbera.MobileAction.Platforms.iOS.CustomControls
{
    public class CustomShellHandler : ShellRenderer
    {
        protected override IShellNavBarAppearanceTracker CreateNavBarAppearanceTracker()
        {
            return new CustomShellNavBarAppearanceTracker(this, base.CreateNavBarAppearanceTracker());
        }
    }

}
