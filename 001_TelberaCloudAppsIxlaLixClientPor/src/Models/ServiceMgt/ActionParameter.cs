/*
 * One action parameter holding a name, value, direction, bound text, selection flag and execution
 * panel, plus a derived declare-variable name.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class ActionParameter
	{
		[Field("FIELDNAME")]
		public string FieldName { get; set; }
		[Field("FIELDVALUE")]
		public string FieldValue { get; set; }
		[Field("DECLAREVARIABLE")]
		public string DecalreVariable
		{
			// Appends an underscore, so ORDER_NO gives ORDER_NO_. A name already ending in an
			// underscore, or a null or empty name, gives an empty string.
			get
			{
				if (!string.IsNullOrEmpty(FieldName))
				{
					if (FieldName[FieldName.Length - 1].ToString() != "_")
					{
						return FieldName + "_";
					}
				}
				return string.Empty;
			}
		}
		[Field("INOUT")]
		public string InOut { get; set; }
		public string PlaceHolderShow { get; set; }
		[Field("TextBind")]
		public string TextBind { get; set; }
		[Field("IsSelectedRow")]
		public bool IsSelectedRow { get; set; }
		[Field("ExecutionPanel")]
		public string ExecutionPanel { get; set; } = string.Empty;
	}
}
