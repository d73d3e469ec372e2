/*
 * Local entity for one row of a page, keyed by AddoRowId, holding the column tools placed in it.
 */
using System.Collections.Generic;

namespace Telbera.MobileAction.DataModels.LocalEntity
{
    public class AddoRowTool
    {
        public long AddoRowId { get; set; }
        public long AddoPageId { get; set; }
        public int RowSort { get; set; }
        public List<AddoColumnTool> Columns { get; set; }

    }
}
