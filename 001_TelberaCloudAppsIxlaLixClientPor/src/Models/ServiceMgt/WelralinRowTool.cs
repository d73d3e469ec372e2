/*
 * A row record whose columns are built up through AddColumn; it derives from WelralinPageItem.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class WelralinRowTool : WelralinPageItem
    {
		[Field("ADDOROWID")]
		public long WelralinRowId { get; set; }

		[Field("ROWSORT")]
		public short RowSort { get; set; }
		[ChildResourceField]
		public List<WelralinColumnTool> Columns { get; set; }
		/// <summary>
		/// Creates Columns on the first call, then appends.
		/// </summary>
		public void AddColumn (WelralinColumnTool column)
		{
			if (Columns == null) { Columns = new List<WelralinColumnTool>(); }
			Columns.Add(column);
		}
	}
}
