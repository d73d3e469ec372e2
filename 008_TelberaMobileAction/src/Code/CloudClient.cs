using System;
using System.Net.Http;
using System.Threading.Tasks;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models;
using Telbera.Common.Code;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Properties;
using Xamarin.Forms;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// Class for communication with IxlaLix cloud services.
    /// </summary>
    public class CloudClient : Telbera.Cloud.Apps.IxlaLix.Client.Portable.CloudClient
    {
        /// <summary>
        /// Singleton instance.
        /// </summary>
        private static CloudClient _instance;

        /// <summary>
        /// Instance property.
        /// </summary>
        public static CloudClient Instance => _instance ?? (_instance = new CloudClient());

        /// <summary>
        /// Gets the name of the platform.
        /// </summary>
        public override string PlatformName => Device.RuntimePlatform;

        /// <summary>
        /// Gets the version of the platform.
        /// </summary>
        public override string PlatformVersion => SettingsService.Instance.OsVersion;

        /// <summary>
        /// Gets the version of the app.
        /// </summary>
        public override string AppVersion => "2.0.1";

        /// <summary>
        /// Gets the device id.
        /// </summary>
        public override string DeviceId => Application.Instance.DeviceId;

        /// <summary>
        /// Gets the application id.
        /// </summary>
        public override string AppId => "MobileAction";

        /// <summary>
        /// Gets the valid AD FS authentication token.
        /// </summary>
        public override string AdfsToken => AdalAuthentication.Instance.AdfsTokenData;

        /// <summary>
        /// Gets the valid Azure Active Directory token.
        /// </summary>
        public override string AadToken => MsalAuthentication.Instance.AccessToken;

        /// <summary>
        /// Gets the error message for AD FS logn error.
        /// </summary>
        public override string AdfsLoginError => Resources.AdfsLoginError;

        /// <summary>
        /// Gets or sets the type of the authentication.
        /// </summary>
        /// <value>
        /// The type of the authentication.
        /// </value>
        public override AuthenticationType AuthenticationType { get; set; } = AuthenticationType.Token;

        /// <summary>
        /// Gets or sets the is Msal authentication.
        /// </summary>
        /// <value>
        /// The is Msal authentication.
        /// </value>
        public bool IsMsalAuthentication { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is service mode on.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is service mode on; otherwise, <c>false</c>.
        /// </value>
        public bool IsServiceModeOn { get; set; }

        /// <summary>
        /// Registers the device's push installation with the cloud.
        /// </summary>
        public Task<string> RegisterDevice(DeviceInstallation installation)
            => SendAsync<string>(HttpMethod.Put, "api/notifications/installations", installation, throwError: true);

        /// <summary>
        /// Removes the device's push installation from the cloud.
        /// </summary>
        public Task<string> DeregisterDevice(string installationId)
            => SendAsync<string>(HttpMethod.Delete, "api/notifications/installations/" + installationId, throwError: true);

        /// <summary>
        /// Called when error occured.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="ex">The ex.</param>
        protected override void OnError(string error, Exception ex)
        {
            // For example, an error "X" becomes the CloudError resource text followed by ": X".
            string message = Resources.CloudError + ": " + error;

            // The base handler always runs first, even for session timeouts. It gets the prefixed
            // text and no exception object.
            base.OnError(message, null);

            // With accumulation enabled, no dialog appears for any error, but the base call above
            // has still received it.
            if (!IsAccumulateErrorsEnabled)
            {
                // Matching is an ordinal, case-sensitive substring test on the raw error text, not
                // on the prefixed message. The first phrase that matches decides the dialog, so
                // text holding both phrases shows the credentials message. The error must not be
                // null here.
                if (error.Contains("Invalid username/password"))
                {
                    CommonOperations.ShowErrorMessage(Xamarin.Forms.Application.Current.MainPage, Resources.InvalidUserCredentials, Resources.AuthenticationError);
                }
                else if (error.Contains("This system requires ADFS authentication"))
                {
                    CommonOperations.ShowErrorMessage(Xamarin.Forms.Application.Current.MainPage, Resources.AdfsOnlyError, Resources.AuthenticationError);
                }
                else if (error.Contains("Session Timeout"))
                {
                    // A session timeout shows nothing on screen. It has already been passed to the
                    // base handler.
                    return;
                }
                else
                {
                    // The fallback dialog shows the unprefixed error text, and the cloud error
                    // resource serves as the title instead.
                    CommonOperations.ShowErrorMessage(Xamarin.Forms.Application.Current.MainPage, error, Resources.CloudError);
                }
            }
        }
    }
}
