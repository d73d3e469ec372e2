/*
 * Describes one project activity with its project, sub-project, validity window and report cost
 * code, all as tagged fields.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class ProjectActivity
	{
		[Field("SEARCH_STR")]
		public string SearchStr { get; set; }

		[Field("VALID_FROM")]
		public System.DateTime ValidFromDate { get; set; }

		[Field("VALID_TO")]
		public System.DateTime ValidToDate { get; set; }

		/// <summary>
		/// Property names differ from the tags: SHORT_NAME is held in ActivityShortName, NAME in
		/// ProjectDesc, DESCRIPTION in ActivityDesc and REPORT_COST_CODE in ReportCode.
		/// </summary>
		[Field("SHORT_NAME")]
		public string ActivityShortName { get; set; }

		[Field("PROJECT_ID")]
		public string ProjectId { get; set; }

		[Field("NAME")]
		public string ProjectDesc { get; set; }

		[Field("SUB_PROJECT_ID")]
		public string SubProjectId { get; set; }

		[Field("SUB_PROJ_DESC")]
		public string SubProjectDesc { get; set; }

		[Field("ACTIVITY_NO")]
		public string ActivityNo { get; set; }

		[Field("DESCRIPTION")]
		public string ActivityDesc { get; set; }

		[Field("REPORT_COST_CODE")]
		public string ReportCode { get; set; }

		[Field("REPORT_COST_NAME")]
		public string ReportCodeDesc { get; set; }
	}
}
