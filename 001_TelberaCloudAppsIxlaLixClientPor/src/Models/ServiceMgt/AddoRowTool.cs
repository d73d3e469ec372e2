using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// A row of a page, holding its columns in the order they are added.
	/// </summary>
	public class AddoRowTool : AddoPageItem
    {
		[Field("ADDOROWID")]
		public long AddoRowId { get; set; }

		[Field("ROWSORT")]
		public short RowSort { get; set; }
		[ChildResourceField]
		public List<AddoColumnTool> Columns { get; set; }
		/// <summary>
		/// Creates Columns on first use and adds the column as given, even when null.
		/// </summary>
		public void AddColumn (AddoColumnTool column)
		{
			if (Columns == null) { Columns = new List<AddoColumnTool>(); }
			Columns.Add(column);
		}
	}
}
