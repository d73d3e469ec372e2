/*
 * Registers the device for push notifications through the cloud client and keeps the tags in the
 * settings under one key, whose being non-empty also marks the device as registered.
 * RegisterDeviceAsync builds the installation, registers it and then stores the tags as JSON.
 * DeregisterDeviceAsync does nothing when no tags are stored, and clears them after deregistering.
 * RefreshRegistrationAsync registers again with the stored tags.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Telbera.Common.Code;
using Telbera.MobileAction.Code;

namespace Telbera.MobileAction.DependencyService
{
    /// <summary>
    /// Registers the platform's device installation with the cloud and keeps its tags, so a new
    /// push token can be registered again.
    /// </summary>
    public class NotificationRegistrationService : INotificationRegistrationService
    {
        private const string CachedTagsKey = "PushNotificationTags";

        /// <summary>
        /// Resolved from the container on each access rather than held in a field.
        /// </summary>
        private IDeviceInstallationService DeviceInstallationService => ServiceContainer.Resolve<IDeviceInstallationService>();

        public async Task RegisterDeviceAsync(params string[] tags)
        {
            var installation = DeviceInstallationService.GetDeviceInstallation(tags);
            await CloudClient.Instance.RegisterDevice(installation);
            // Saved only after RegisterDevice completes, so a failed registration leaves the
            // earlier tags in place. With no tags the JSON is "[]", which is not empty, so the
            // device still counts as registered.
            SettingsService.SaveSettings(CachedTagsKey, JsonConvert.SerializeObject(tags));
        }

        public async Task DeregisterDeviceAsync()
        {
            if (string.IsNullOrEmpty(SettingsService.LoadSettings(CachedTagsKey)))
                return;

            await CloudClient.Instance.DeregisterDevice(DeviceInstallationService.GetDeviceId());
            // Cleared only after the call returns; if deregistering throws, the stored tags stay.
            SettingsService.SaveSettings(CachedTagsKey, string.Empty);
        }

        public async Task RefreshRegistrationAsync()
        {
            var tags = SettingsService.LoadSettings(CachedTagsKey);
            if (!string.IsNullOrEmpty(tags))
                await RegisterDeviceAsync(JsonConvert.DeserializeObject<string[]>(tags));
        }
    }
}
