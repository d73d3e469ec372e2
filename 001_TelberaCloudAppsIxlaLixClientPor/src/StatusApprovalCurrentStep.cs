/*
 * Holds one approval step for an object: its status, route sign and optional approval date, plus a
 * Category number that has no Field tag.
 */
using System;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class StatusApprovalCurrentStep
	{
		[Field("OBJID")]
		public string Objid { get; set; }

		[Field("APPROVAL_STATUS")]
		public string APPROVAL_STATUS { get; set; }

		[Field("ROUTE_SIGN")]
		public string ROUTE_SIGN { get; set; }

		[Field("APP_DATE")]
		public DateTime? APP_DATE { get; set; }

		public int? Category { get; set; }
	}
}
