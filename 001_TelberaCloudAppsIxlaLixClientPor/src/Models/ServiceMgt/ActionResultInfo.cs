/*
 * Attribute-tagged result holding a success flag, error text, action type, raw JSON and a results
 * list. ActionReturnResult wraps one result row as a child list of ActionParameter entries.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class ActionResultInfo
	{
		[Field("ISSUCCESS")]
		public bool IsSuccess { get; set; }
		[Field("ERRORMESSAGE")]
		public string ErrorMessage { get; set; }
		[Field("ACTIONTYPE")]
		public string ActionType { get; set; }
		[Field("JSONRESULTS")]
		public string JsonResults { get; set; }
		/// <summary>
		/// Tagged with Field, unlike the ChildResourceField list inside ActionReturnResult.
		/// </summary>
		[Field("RESULTS")]
		public List<ActionReturnResult> Results { get; set; }
	}

	public class ActionReturnResult
	{
		[ChildResourceField]
		public List<ActionParameter> ActionParameters { get; set; }
	}
}
