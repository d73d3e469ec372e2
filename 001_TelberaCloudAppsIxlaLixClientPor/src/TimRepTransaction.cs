/*
 * Holds one time reporting transaction for an employee and company: its type, account date, and
 * creation and registration stamps.
 */
using System;
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class TimRepTransaction
	{
		[Field("TRANS_CREATED")]
		public DateTime TransCreated { get; set; }

		/// <summary>
		/// TRANSACTION_TYPE is held in TimRepTransactionType.
		/// </summary>
		[Field("TRANSACTION_TYPE")]
		public string TimRepTransactionType { get; set; }

		[Field("ACCOUNT_DATE")]
		public DateTime AccountDate { get; set; }

		[Field("REG_STAMP")]
		public DateTime RegStamp { get; set; }

		[Field("COMPANY_ID")]
		public string CompanyId { get; set; }

		[Field("EMP_NO")]
		public string EmpNo { get; set; }
	}
}
