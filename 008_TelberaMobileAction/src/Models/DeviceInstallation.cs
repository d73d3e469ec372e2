using System.Collections.Generic;

namespace Telbera.MobileAction.Models
{
    /// <summary>
    /// A device's push registration: its id, push platform, push channel (token) and tags.
    /// </summary>
    public class DeviceInstallation
    {
        public string InstallationId { get; set; }
        public string Platform { get; set; }
        public string PushChannel { get; set; }
        public List<string> Tags { get; set; } = new List<string>();
    }
}
