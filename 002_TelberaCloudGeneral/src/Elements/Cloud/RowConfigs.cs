using System;
using System.Collections.Generic;

namespace Telbera.Cloud.General.Elements.Cloud
{
    /// <summary>
    /// One row of a page sent to the client, with its columns in sort order.
    /// </summary>
    public class RowConfigs
    {
        public Guid PageId { get; set; }
        public long RowId { get; set; }
        public Guid RowGuidId { get; set; }
        public short RowSort { get; set; }
        public List<ColumnConfigs> Columns { get; set; }
    }
}
