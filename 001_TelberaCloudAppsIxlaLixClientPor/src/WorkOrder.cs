/*
 * Holds a work order number, its description and PM_TYPE, together with SEARCH_STR and
 * SEARCH_USER, all as strings.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class WorkOrder
	{
		[Field("SEARCH_STR")]
		public string SearchStr { get; set; }

		[Field("SEARCH_USER")]
		public string SearchUser { get; set; }

		[Field("WO_NO")]
		public string WoNo { get; set; }

		[Field("DESCRIPTION")]
		public string Description { get; set; }

		[Field("PM_TYPE")]
		public string PmType { get; set; }
	}
}
