/*
 * Holds one fault report row, with each property tagged by the field name in its Field attribute
 * and no logic of its own.
 */
using System;
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class FaultReport
	{
		/// <summary>
		/// WoNo is an int here, while WorkOrder keeps WO_NO as a string, so a value passed between
		/// the two needs converting.
		/// </summary>
		[Field("WO_NO")]
		public int WoNo { get; set; }

		[Field("REG_DATE")]
		public DateTime RegDate { get; set; }

		[Field("ERR_DESCR")]
		public string ErrDescr { get; set; }

		[Field("ERR_DESCR_LO")]
		public string ErrDescrLo { get; set; }

		[Field("MCH_CODE")]
		public string MchCode { get; set; }

		[Field("MCH_CODE_CONTRACT")]
		public string MchCodeContract { get; set; }

		[Field("MCH_NAME")]
		public string MchName { get; set; }

		[Field("ORG_CODE")]
		public string OrgCode { get; set; }

		[Field("CONTRACT")]
		public string Contract { get; set; }

		[Field("ERR_SYMPTOM")]
		public string ErrSymptom { get; set; }

		[Field("PRIORITY_ID")]
		public string PriorityId { get; set; }

		[Field("ERR_DISCOVER_CODE")]
		public string ErrDiscoverCode { get; set; }
	}
}
