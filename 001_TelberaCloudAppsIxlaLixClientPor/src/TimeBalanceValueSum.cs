/*
 * Holds one summed time balance for an employee on an account date, with the company, wage class,
 * balance identity and type, and two numeric amounts.
 */
using System;
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class TimeBalanceValueSum
	{
		[Field("COMPANY_ID")]
		public string CompanyId { get; set; }

		[Field("COMPANY_NAME")]
		public string CompanyName { get; set; }

		[Field("ACCOUNT_DATE")]
		public DateTime AccountDate { get; set; }

		[Field("WAGE_CLASS")]
		public string WageClass { get; set; }

		[Field("EMP_NO")]
		public string EmpNo { get; set; }

		[Field("EMP_NAME")]
		public string EmpName { get; set; }

		[Field("BALANCE_ID")]
		public string BalanceId { get; set; }

		[Field("BALANCE_NAME")]
		public string BalanceName { get; set; }

		/// <summary>
		/// BalanceValue and BalanceAvail are doubles, so a new instance holds 0 in both until they
		/// are set.
		/// </summary>
		[Field("BALANCE_VALUE")]
		public double BalanceValue { get; set; }

		[Field("BALANCE_AVAIL")]
		public double BalanceAvail { get; set; }

		[Field("BALANCE_TYPE")]
		public string BalanceType { get; set; }
	}
}
