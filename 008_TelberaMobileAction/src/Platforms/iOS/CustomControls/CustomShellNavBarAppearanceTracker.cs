/*
 * Wraps the default Shell navigation bar tracker and forwards every call to it. After appearance
 * and layout updates, the bar's frame height is forced to 50 points while its position and width
 * are kept. Disposing this object disposes the wrapped tracker.
 */
using CoreGraphics;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform.Compatibility;
using UIKit;

namespace Telbera.MobileAction.Platforms.iOS.CustomControls
{
    public class CustomShellNavBarAppearanceTracker : IShellNavBarAppearanceTracker
    {
        private readonly IShellContext _context;
        private readonly IShellNavBarAppearanceTracker _baseTracker;

        public CustomShellNavBarAppearanceTracker(IShellContext context, IShellNavBarAppearanceTracker baseTracker)
        {
            _context = context;
            _baseTracker = baseTracker;
        }

        public void Dispose()
        {
            _baseTracker.Dispose();
        }

        public void ResetAppearance(UINavigationController controller)
        {
            _baseTracker.ResetAppearance(controller);
        }

        public void SetAppearance(UINavigationController controller, ShellAppearance appearance)
        {
            _baseTracker.SetAppearance(controller, appearance);

            // Running after the base call makes the 50-point height the last value applied in this
            // call.
            var navBar = controller.NavigationBar;
            navBar.Frame = new CGRect(navBar.Frame.X, navBar.Frame.Y, navBar.Frame.Width, 50);
        }

        public void SetHasShadow(UINavigationController controller, bool hasShadow)
        {
            _baseTracker.SetHasShadow(controller, hasShadow);
        }

        public void UpdateLayout(UINavigationController controller)
        {
            _baseTracker.UpdateLayout(controller);

            var navBar = controller.NavigationBar;
            // Layout passes reset the height again, so the bar keeps 50 points after relayouts as
            // well as after appearance changes.
            navBar.Frame = new CGRect(navBar.Frame.X, navBar.Frame.Y, navBar.Frame.Width, 50);
        }
    }
}
