/*
 * Starts the MAUI app on iOS. At launch it sets up app state, gives MSAL a parent view controller
 * and registers the notification service. Incoming URLs go either to a named notification or to
 * MSAL's broker continuation.
 */
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Platforms.iOS.DependencyService;
using Foundation;
using Microsoft.Identity.Client;
using UIKit;

namespace Telbera.MobileAction;

[Register("AppDelegate")]
public class AppDelegate : MauiUIApplicationDelegate
{
    protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
    public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
    {
        App.Initialize();
        MsalAuthentication.ParentWindow = new UIViewController();
        Microsoft.Maui.Controls.DependencyService.Register<INotificationService, NotifyService>();
        return base.FinishedLaunching(application, launchOptions);
    }

    public override bool OpenUrl(UIApplication application, NSUrl url, NSDictionary options)
    {
        // The whole URL is lower-cased and searched for the marker, so a match anywhere in it, not
        // only in the scheme, takes this branch.
        if (url.ToString().ToLower().Contains("com.telbera.go"))
        {
            NSNotificationCenter.DefaultCenter.PostNotificationName("IfsCloudAuthentication", url);
            return true;
        }

        // Any other URL is handed to MSAL, and true is returned on both paths.
        AuthenticationContinuationHelper.SetBrokerContinuationEventArgs(url);
        return true;
    }


}
