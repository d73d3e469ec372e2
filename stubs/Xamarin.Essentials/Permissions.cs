// Stand-in for Xamarin.Essentials' Permissions, which throw on net10.0: a program on this machine needs
// no run-time permission, so each one is granted.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The state of a permission.
    /// </summary>
    public enum PermissionStatus
    {
        Denied,
        Granted
    }

    /// <summary>
    /// Checks and requests run-time permissions.
    /// </summary>
    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() =>
            Task.FromResult(PermissionStatus.Granted);

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            Task.FromResult(PermissionStatus.Granted);

        /// <summary>
        /// A permission.
        /// </summary>
        public abstract class BasePermission
        {
        }

        /// <summary>
        /// Use of the camera.
        /// </summary>
        public class Camera : BasePermission
        {
        }
    }
}
