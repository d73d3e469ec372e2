/*
 * Pairs a PRIORITY_ID code with its DESCRIPTION text.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class MaintenancePriority
	{
		[Field("PRIORITY_ID")]
		public string PriorityId { get; set; }

		[Field("DESCRIPTION")]
		public string Description { get; set; }
	}
}
