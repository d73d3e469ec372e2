/*
 * Holds the notes text of an employee's time registration for one account date, together with that
 * row's OBJID and OBJVERSION.
 */
using System;
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class TimeRegNotes
	{
		[Field("COMPANY_ID")]
		public string CompanyId { get; set; }

		[Field("EMP_NO")]
		public string EmpNo { get; set; }

		[Field("ACCOUNT_DATE")]
		public DateTime AccountDate { get; set; }

		[Field("OBJID")]
		public string Objid { get; set; }

		[Field("OBJVERSION")]
		public string Objversion { get; set; }

		[Field("NOTES")]
		public string Notes { get; set; }
	}
}
