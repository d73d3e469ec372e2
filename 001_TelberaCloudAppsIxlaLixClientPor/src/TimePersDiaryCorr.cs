/*
 * Holds one correction to an employee's diary day: the absence window, work stamps, lunch window,
 * in and out types, wage class and group, absence code, notes and options.
 */
using System;
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class TimePersDiaryCorr
	{
		/// <summary>
		/// Every DateTime here is non-nullable, so an unset window reads as DateTime.MinValue
		/// rather than null.
		/// </summary>
		[Field("ABSENCE_START")]
		public DateTime AbsenceStart { get; set; }

		[Field("ABSENCE_END")]
		public DateTime AbsenceEnd { get; set; }

		[Field("START_STAMP")]
		public DateTime StartStamp { get; set; }

		[Field("END_STAMP")]
		public DateTime EndStamp { get; set; }

		[Field("START_LUNCH")]
		public DateTime StartLunch { get; set; }

		[Field("END_LUNCH")]
		public DateTime EndLunch { get; set; }

		[Field("IN_TYPE")]
		public string InType { get; set; }

		[Field("OUT_TYPE")]
		public string OutType { get; set; }

		[Field("WAGE_CLASS")]
		public string WageClass { get; set; }

		[Field("WAGE_GROUP")]
		public string WageGroup { get; set; }

		[Field("COMPANY_ID")]
		public string CompanyId { get; set; }

		[Field("EMP_NO")]
		public string EmpNo { get; set; }

		[Field("ACCOUNT_DATE")]
		public DateTime AccountDate { get; set; }

		[Field("ABSENCE_CODE")]
		public string AbsenceCode { get; set; }

		[Field("NOTES")]
		public string Notes { get; set; }

		/// <summary>
		/// Options is a TimePersDiaryCorrOptions value, not a string.
		/// </summary>
		[Field("OPTIONS")]
		public TimePersDiaryCorrOptions Options { get; set; }
	}
}
