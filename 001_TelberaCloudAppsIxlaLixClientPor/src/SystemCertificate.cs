/*
 * Pairs a system id with its certificate bytes.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class SystemCertificate
	{
		public string SystemId { get; set; }
		public byte[] Certificate { get; set; }
	}
}
