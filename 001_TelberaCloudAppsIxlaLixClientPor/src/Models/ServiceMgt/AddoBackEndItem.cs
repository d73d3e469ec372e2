/*
 * Pairs a back-end code with its logic text, both tagged with Field.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class AddoBackEndItem
    {
		[Field("BACKENDCODE")]
		public string BackEndCode { get; set; }
		[Field("BACKENDLOGIC")]
		public string BackEndLogic { get; set; }
	}
}
