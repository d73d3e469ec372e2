/*
 * Pairs an ERR_DISCOVER_CODE with its description, the same code that FaultReport stores.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public class WorkOrderDiscCode
    {
        [Field("ERR_DISCOVER_CODE")]
        public string ErrDiscoverCode { get; set; }

        [Field("DESCRIPTION")]
        public string Description { get; set; }
    }
}
