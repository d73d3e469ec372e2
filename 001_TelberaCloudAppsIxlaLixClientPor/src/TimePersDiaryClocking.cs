/*
 * Holds one in and out clocking pair for an employee's diary day, with the day's start and end,
 * the class of each stamp, and the account date.
 */
using System;
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class TimePersDiaryClocking
	{
		[Field("START_DAY_DATE")]
		public DateTime StartDayDate { get; set; }

		[Field("END_DAY_DATE")]
		public DateTime EndDayDate { get; set; }

		/// <summary>
		/// All the dates are non-nullable, so an unset stamp reads as DateTime.MinValue rather than
		/// null.
		/// </summary>
		[Field("IN_DATE")]
		public DateTime InDate { get; set; }

		[Field("IN_PERS_CLASS")]
		public string InPersClass { get; set; }

		[Field("OUT_DATE")]
		public DateTime OutDate { get; set; }

		[Field("OUT_PERS_CLASS")]
		public string OutPersClass { get; set; }

		[Field("COMPANY_ID")]
		public string CompanyId { get; set; }

		[Field("EMP_NO")]
		public string EmpNo { get; set; }

		[Field("ACCOUNT_DATE")]
		public DateTime AccountDate { get; set; }
	}
}
