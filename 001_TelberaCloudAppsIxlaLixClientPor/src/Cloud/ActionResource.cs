/*
 * Holds a list of ResponseParameter entries marked as a child resource.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	public class ActionResource
	{
		[ChildResourceField]
		public List<ResponseParameter> ActionParameters { get; set; }
	}

}
