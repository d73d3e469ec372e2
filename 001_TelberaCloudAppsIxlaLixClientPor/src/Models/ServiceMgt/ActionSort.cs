/*
 * One sort entry: a field name and its SORTBY text.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class ActionSort
	{
		[Field("FIELDNAME")]
		public string FieldName { get; set; }
		[Field("SORTBY")]
		public string SortBy { get; set; }
	}
}
