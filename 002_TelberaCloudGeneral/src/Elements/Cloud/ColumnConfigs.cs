/*
 * Places one column in the row whose Guid it holds, with its own id and Guid, a tool type name,
 * tool properties text and a sort position.
 */
using System;

namespace Telbera.Cloud.General.Elements.Cloud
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
