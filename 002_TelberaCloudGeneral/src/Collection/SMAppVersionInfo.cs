using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Collection
{
    /// <summary>
    /// Version and status of one app of the configuration database, by its numeric id.
    /// </summary>
    public class SMAppVersionInfo
    {
        public int ApplicationId { get; set; }
        public long AppVersion { get; set; }
        public ApplicationStatus Status { get; set; }
    }
}
