using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	/// <summary>
	/// A row of a page configuration with its columns.
	/// </summary>
	public class RowConfigs
	{
		public long RowId { get; set; }
		public int RowSort { get; set; }
		public List<ColumnConfigs> Columns { get; set; }
	}
}
