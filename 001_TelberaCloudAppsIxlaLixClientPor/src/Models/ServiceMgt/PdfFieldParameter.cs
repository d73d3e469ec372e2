/*
 * One PDF field holding a name, value and type, with text size and color stored as strings. The
 * IsValid flag is untagged and starts as true.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class PdfParameter
	{
		[Field("FIELDNAME")]
		public string FieldName { get; set; }
		[Field("FIELDVALUE")]
		public string FieldValue { get; set; }
		[Field("FIELDTYPE")]
		public string FieldType { get; set; }
		[Field("TEXTSIZE")]
		public string TextSize { get; set; }
		[Field("TEXTCOLOR")]
		public string TextColor { get; set; }
		public bool IsValid { get; set; } = true;
	}
}
