/*
 * Holds one approval step for a proposal invoice. It has the same shape as
 * StatusApprovalCurrentStep, and Category carries no Field tag.
 */
using System;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class StatusProposalInvoice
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
