/*
 * Opens a URL in an in-app Safari view and waits for a result. LaunchBrowser registers for a named
 * notification, presents the view and awaits a completion source. Whoever posts that notification
 * supplies the response string, which dismisses the view and completes the task. If the user
 * closes the view first, DidFinish cancels the pending task through the shared pendingLogin field.
 */
using System;
using System.Threading.Tasks;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Services;
using Foundation;
using SafariServices;
using UIKit;

namespace Telbera.MobileAction.Platforms.iOS.Services
{
    public class NativeBrowserService : SFSafariViewControllerDelegate, INativeBrowserService
    {
        private SFSafariViewController authorizationViewController;

        private NSObject authorizationObserver;

        private TaskCompletionSource<BrowserResult> pendingLogin;

        public async Task<BrowserResult> LaunchBrowser(string url)
        {
            // Blank or whitespace URLs fail before any observer is registered.
            if (string.IsNullOrWhiteSpace(url))
                throw new ArgumentException("Missing URL", nameof(url));

            var loginTaskCompletionSource = new TaskCompletionSource<BrowserResult>();
            pendingLogin = loginTaskCompletionSource;
            var callBackURL = new NSString("IfsCloudAuthentication");
            NSObject observer = null;

            try
            {
                observer = NSNotificationCenter.DefaultCenter.AddObserver(callBackURL, notificationObject =>
                {
                    // The notification's object, converted to a string, becomes the response; a
                    // missing object gives null.
                    var response = notificationObject.Object?.ToString();
                    authorizationViewController?.DismissViewController(true, null);
                    // TrySetResult ignores a task that is already complete, for example one that
                    // DidFinish has cancelled.
                    loginTaskCompletionSource.TrySetResult(new BrowserResult { Response = response });
                });

                using (var nsUrl = new NSUrl(url))
                {
                    authorizationViewController = new SFSafariViewController(nsUrl)
                    {
                        Delegate = this
                    };

                    var rootViewController = UIApplication.SharedApplication.KeyWindow.RootViewController;
                    if (rootViewController != null)
                    {
                        await rootViewController.PresentViewControllerAsync(authorizationViewController, true);
                    }
                    else
                    {
                        throw new InvalidOperationException("RootViewController is null.");
                    }

                    // Cancelled if the user closes the browser without the callback being
                    // posted.
                    return await loginTaskCompletionSource.Task;
                }
            }
            catch (Exception ex)
            {
                // Marks the task failed as well, then rethrows, so the caller sees the original
                // exception.
                loginTaskCompletionSource.TrySetException(ex);
                throw;
            }
            finally
            {
                // The observer is removed on every exit path, so a notification posted after this
                // call cannot reach the finished task.
                if (observer != null)
                {
                    NSNotificationCenter.DefaultCenter.RemoveObserver(observer);
                }
            }
        }

        public override void DidFinish(SFSafariViewController controller)
        {
            // Closing the view without a callback cancels the task, so the awaiting caller gets a
            // TaskCanceledException.
            pendingLogin?.TrySetCanceled();
        }

        public void Dispose(bool disposing)
        {
            NSNotificationCenter.DefaultCenter.RemoveObserver(authorizationObserver);
            base.Dispose(disposing);
        }
    }
}
