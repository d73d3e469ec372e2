/*
 * Plain action outcome holding a success flag, error text, a service-mode flag, the action type,
 * raw JSON and the parsed return results, with no attributes.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	public class ActionResponse
	{
		public bool IsSuccess { get; set; }
		public string ErrorMessage { get; set; }
		public bool IsServiceModeOn { get; set; }
		public string ActionType { get; set; }
		public string JsonResults { get; set; }
		public List<Models.ServiceMgt.ActionReturnResult> Results { get; set; }
	}
}
