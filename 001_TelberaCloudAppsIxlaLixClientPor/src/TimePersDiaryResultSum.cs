/*
 * Holds one summed result line for an employee's diary day: the wage group, the wage code and its
 * description, and the hours as a double.
 */
using System;
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class TimePersDiaryResultSum
	{
		[Field("ACCOUNT_DATE")]
		public DateTime AccountDate { get; set; }

		[Field("WAGE_GRP")]
		public string WageGrp { get; set; }

		[Field("COMPANY_ID")]
		public string CompanyId { get; set; }

		[Field("EMP_NO")]
		public string EmpNo { get; set; }

		[Field("WAGE_CODE")]
		public string WageCode { get; set; }

		[Field("WAGE_DESCRIPTION")]
		public string WageDescription { get; set; }

		[Field("WAGE_HOURS")]
		public double WageHours { get; set; }
	}
}
