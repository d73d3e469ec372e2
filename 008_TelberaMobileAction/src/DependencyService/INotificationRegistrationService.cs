/*
 * An asynchronous registration lifecycle: register with optional tags, refresh the registration,
 * or deregister.
 */
using Telbera.MobileAction.Models;
using System.Threading.Tasks;

namespace Telbera.MobileAction.DependencyService
{
    public interface INotificationRegistrationService
    {
        Task DeregisterDeviceAsync();
        Task RegisterDeviceAsync(params string[] tags);

        Task RefreshRegistrationAsync();
    }
}
