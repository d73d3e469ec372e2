/*
 * Top-level configuration holding one ClientItem, a child list of WelralinAppItem and a
 * service-mode flag.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class AddoAppConfigs
	{
		[Field("CLIENTCONFIGS")]
		public ClientItem ClientConfigs { get; set; }
		[ChildResourceField]
		public List<WelralinAppItem> AppList { get; set; }
		[Field("ISSERVICEMODE")]
		public bool IsServiceMode { get; set; }
	}
}
