/*
 * Pairs the FND_USER and DEVICE_IDENTIFIER strings, each tagged with a Field attribute of the same
 * name.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models
{
	public class PushNotificationRegister
	{
		[Field("FND_USER")]
		public string FND_USER { get; set; }
		[Field("DEVICE_IDENTIFIER")]
		public string DEVICE_IDENTIFIER { get; set; }
	}
}
