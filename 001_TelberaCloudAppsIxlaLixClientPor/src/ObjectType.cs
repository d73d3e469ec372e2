/*
 * Names an object type, shown by its translated name when there is one.
 */
using System;
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class ObjectType
	{
		[Field("LU_NAME_TRANS")]
		public String LuNameTrans { get; set; }

		[Field("LU_NAME")]
		public String LuName { get; set; }

		public String DocClass { get; set; }

		/// <summary>
		/// Falls back to LuName only when LuNameTrans is null; an empty LuNameTrans is still
		/// returned.
		/// </summary>
		public override String ToString()
		{
			return LuNameTrans ?? LuName;
		}
	}
}
