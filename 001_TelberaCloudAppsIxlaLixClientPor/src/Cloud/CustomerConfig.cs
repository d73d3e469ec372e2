/*
 * Holds a single integer customer id.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	public class CustomerConfig
	{
		public int CustomerId { get; set; }
	}
}
