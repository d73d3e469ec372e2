namespace Telbera.Common.Models
{
    /// <summary>
    /// The IFS version behind a cloud environment.
    /// </summary>
    public enum ADDOIFSVersion
    {
        IFSCloud,
        V10
    }

    /// <summary>
    /// The cloud address and sign-in details of the current connection.
    /// </summary>
    public class ConnectionInfo
    {
        public ConnectionInfo(string cloudUrl, string systemId, string userName, string password, bool isDemo, string deviceId, string connAction)
        {
            HostUrl = cloudUrl;
            SystemId = systemId;
            User = userName;
            Password = password;
            IsDemo = isDemo;
            DeviceId = deviceId;
            ConnAction = connAction;
        }

        public string HostUrl { get; set; }

        public string SystemId { get; set; }

        public string User { get; set; }

        public string Password { get; set; }

        public bool IsDemo { get; set; }

        public string DeviceId { get; set; }

        public string ConnAction { get; set; }

        public ADDOIFSVersion IFSVersion { get; set; }
    }
}
