/*
 * Ties an application Guid to its version number, its status and whether only page access is
 * allowed.
 */
using System;
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Cloud
{
    public class AppVersionInfo
    {
        public Guid ApplicationId { get; set; }
        public long AppVersion { get; set; }
        public ApplicationStatus Status { get; set; }
        public bool AllowPageAccessOnly { get; set; }
    }
}
