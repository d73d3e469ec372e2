/*
 * One column entry holding the RowId Guid, numeric and Guid column ids, a tool type, a
 * tool-properties string and an integer sort position.
 */
using System;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	public class ColumnConfigs
	{
		public Guid RowId { get; set; }
		public long ColumnId { get; set; }
		public Guid ColumnGuidId { get; set; }
		public string CustomToolType { get; set; }
		public string ToolProperties { get; set; }
		public int ColumnSort { get; set; }
	}

}
