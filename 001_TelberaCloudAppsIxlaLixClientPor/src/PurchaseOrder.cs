/*
 * Represents a purchase order as an IApprovalItem, holding its totals, authorizer and group,
 * target days and date, status and reject reason as tagged strings. Its flags mark it as a
 * purchase order.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class PurchaseOrder : IApprovalItem
	{
		/// <summary>
		/// These status values are upper case, unlike the mixed-case state constants in
		/// ProposalInvoice.
		/// </summary>
		public const string StatusApproved = "AUTHORIZE";
		public const string StatusRejected = "REJECT";

		[Field("OBJID")]
		public string Objid { get; set; }

		[Field("COMPANY")]
		public string Company { get; set; }

		[Field("ORDER_NO")]
		public string OrderNo { get; set; }

		[Field("CHG_ORDER_NO")]
		public string ChangeOrderNo { get; set; }

		[Field("SEQUENCE_NO")]
		public string SequenceNo { get; set; }

		[Field("SUPPLIER_NAME")]
		public string SupplierName { get; set; }

		[Field("AUTHORIZE_ID")]
		public string AuthorizeId { get; set; }

		[Field("AUTHORIZE_NAME")]
		public string AuthorizeName { get; set; }

		[Field("CURRENCY_CODE")]
		public string CurrencyCode { get; set; }

		[Field("ORDER_TOTAL_IN_ORDER_CURR")]
		public string OrderTotalInOrderCurr { get; set; }

		[Field("AUTHORIZE_GROUP_ID")]
		public string AuthorizeGroupId { get; set; }

		[Field("AUTHORIZE_GROUP_NAME")]
		public string AuthorizeGroupName { get; set; }

		[Field("NOTE_TEXT")]
		public string NoteText { get; set; }

		/// <summary>
		/// TargetDays and TargetDate are strings, so no date arithmetic happens here.
		/// </summary>
		[Field("TARGET_DAYS")]
		public string TargetDays { get; set; }

		[Field("TARGET_DATE")]
		public string TargetDate { get; set; }

		[Field("AUTH_STATUS")]
		public string AuthorizationStatus { get; set; }

		[Field("REJECT_REASON")]
		public string RejectReason { get; set; }

		/// <summary>
		/// Of the three flags, only IsPurchaseOrder returns true, which lets callers tell this item
		/// apart from a proposal invoice.
		/// </summary>
		public bool IsApproval
		{
			get
			{
				return false;
			}
		}

		public bool IsProposalInvoice
		{
			get
			{
				return false;
			}
		}

		public bool IsPurchaseOrder
		{
			get
			{
				return true;
			}
		}
	}
}
