/*
 * Carries two settable strings: an ADFS address and a value named upn.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public class ADFSConfig
    {
        public string ADFSUri { get; set; }
        public string upn { get; set; }
    }
}
