/*
 * Holds a reject reason code with its description and company.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class RejectReason
	{
		[Field("REJECT_REASON_ID")]
		public string RejectReasonId { get; set; }

		[Field("DESCRIPTION")]
		public string Description { get; set; }

		[Field("COMPANY")]
		public string Company { get; set; }

		/// <summary>
		/// Formats as "id: description", for example "R2: Damaged"; a null part prints as empty
		/// text.
		/// </summary>
		public override string ToString()
		{
			return $"{RejectReasonId}: {Description}";
		}
	}
}
