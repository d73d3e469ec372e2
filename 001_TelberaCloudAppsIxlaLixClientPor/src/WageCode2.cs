/*
 * Holds a wage code row like WageCode but under different property names. It drops DEF_WAGE_GRP_DB
 * and adds TRANS_PAYROLL, WAGE_TYPE and COMPANY_ID.
 */
using System;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class WageCode2
	{
		[Field("WAGE_CODE")]
		public string WCode { get; set; }

		[Field("WAGE_NAME")]
		public string WName { get; set; }

		[Field("DEF_WAGE_GRP")]
		public string DefWageGrp { get; set; }

		[Field("TRANS_PAYROLL")]
		public string TransPayRoll { get; set; }

		[Field("WAGE_TYPE")]
		public string WageType { get; set; }

		[Field("COMPANY_ID")]
        public String CompanyId { get; set; }
	}
}
