/*
 * Builds the record that registers this Android device for FCM push notifications.
 * NotificationsSupported asks Google Play services whether they are available.
 * GetDeviceInstallation throws unless that check passes and Token has already been set by a
 * caller. It then uses the Android ID from GetDeviceId as the installation id, "fcm" as the
 * platform and the token as the push channel. When the availability check fails,
 * GetPlayServicesError turns the result into the message of the thrown exception.
 */
using System;
using Telbera.MobileAction.Android.DependencyService;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Properties;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Tasks;
using Android.Provider;
using Android.Runtime;

namespace Telbera.MobileAction.Android.DependencyService
{
    ///<inheritdoc/>
    public class DeviceInstallationService : IDeviceInstallationService
    {
        ///<inheritdoc/>
        public string Token { get; set; }
        ///<inheritdoc/>
        public bool NotificationsSupported =>
            GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(global::Android.App.Application.Context) ==
            ConnectionResult.Success;
        ///<inheritdoc/>
        public string GetDeviceId()
        {
            // The secure Android ID is read on each call, so it gives the same id every time for
            // this device.
            return Settings.Secure.GetString(global::Android.App.Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }
        ///<inheritdoc/>
        public DeviceInstallation GetDeviceInstallation(params string[] tags)
        {
            if (!NotificationsSupported)
            {
                throw new Exception(GetPlayServicesError());
            }
            // This class never assigns Token itself, so a token must be stored before this call; a
            // null, empty or whitespace value fails here.
            if (string.IsNullOrWhiteSpace(Token))
            {
                throw new Exception("Unable to resolve token for FCM");
            }
            var installation = new DeviceInstallation
            {
                InstallationId = GetDeviceId(),
                Platform = "fcm",
                PushChannel = Token
            };

            var test = Resources.CloudUrl;
            var deviceid = GetDeviceId();
            // Every supplied tag is kept.
            foreach (var tag in tags)
                installation.Tags.Add(tag);

            return installation;
        }

        /// <summary>
        /// Get any google play service error, still when firebase not configured
        /// </summary>
        /// <returns>Error string</returns>
        private string GetPlayServicesError()
        {
            // Google Play services availability is queried again rather than reusing the result
            // from NotificationsSupported.
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(global::Android.App.Application.Context);

            if (resultCode != ConnectionResult.Success)
            {
                // Codes the user can resolve get the platform's own error string; any other
                // failure code gets a fixed "not supported" message.
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    return GoogleApiAvailability.Instance.GetErrorString(resultCode);
                else
                {
                    return "This device is not supported";
                }
            }
            // Reached only when this second query reports Success.
            return "An error occurred preventing the use of push notifications";
        }
    }
}
