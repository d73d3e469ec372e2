/*
 * Holds a success flag, an error message and one string value.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class ReturnValue
	{
		[Field("ISSUCCESS")]
		public bool IsSuccess { get; set; }
		[Field("ERRORMESSAGE")]
		public string ErrorMessage { get; set; }
		[Field("VALUE")]
		public string Value { get; set; }
	}
}
