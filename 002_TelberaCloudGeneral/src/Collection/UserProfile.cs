using System.Collections.Generic;

namespace Telbera.Cloud.General.Collection
{
    /// <summary>
    /// The signed-in user's client, IFS user groups and installed app versions.
    /// </summary>
    public class UserProfile
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public List<string> UserRoles { get; set; }
        public List<SMAppVersionInfo> AppVersions { get; set; }
    }
}
