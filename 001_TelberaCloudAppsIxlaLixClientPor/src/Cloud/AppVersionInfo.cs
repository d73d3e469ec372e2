/*
 * Pairs an application Guid with its version number, its status and a page-access-only flag.
 */
using System;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	public class AppVersionInfo
	{
		public Guid ApplicationId { get; set; }
		public long AppVersion { get; set; }
		public Portable.Models.ServiceMgt.ApplicationStatus Status { get; set; }
		public bool AllowPageAccessOnly { get; set; }
	}

}
