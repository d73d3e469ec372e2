/*
 * Holds a wage code and its name, with the default wage group in two forms, DEF_WAGE_GRP and
 * DEF_WAGE_GRP_DB.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class WageCode
	{
		[Field("WAGE_CODE")]
		public string WCode { get; set; }

		[Field("WAGE_NAME")]
		public string WCodeName { get; set; }

		[Field("DEF_WAGE_GRP")]
		public string WCodeGroup { get; set; }

		[Field("DEF_WAGE_GRP_DB")]
		public string WCodeGroupId { get; set; }
	}
}
