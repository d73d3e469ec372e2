/*
 * Profile holding a client name, a version number that starts as 1.0.0, an untagged SystemId and a
 * child list of role names.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class UserProfile
	{
		[Field("CLIENTNAME")]
		public string ClientName { get; set; }
		[Field("VERSIONNUMBER")]
		public string VersionNumber { get; set; } = "1.0.0";
		public string SystemId { get; set; }
		[ChildResourceField]
		public List<string> UserRoles { get; set; }
	}
}
