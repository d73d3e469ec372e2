/*
 * Supplies device identity for notifications: a settable token, a support flag, the device id and
 * an installation built from tags.
 */
using Telbera.MobileAction.Models;

namespace Telbera.MobileAction.DependencyService
{
    public interface IDeviceInstallationService
    {
        string Token { get; set; }
        bool NotificationsSupported { get; }

        string GetDeviceId();
        DeviceInstallation GetDeviceInstallation(params string[] tags);
    }
}
