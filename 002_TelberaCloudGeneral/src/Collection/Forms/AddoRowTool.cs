/*
 * Represents a page row with an id, a sort value and its columns. Columns stays null until the
 * first AddColumn call creates the list.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.General.Collection.Forms
{
    public class AddoRowTool : AddoPageItem
    {
        public long AddoRowId { get; set; }

        public short RowSort { get; set; }

        public List<AddoColumnTool> Columns;
        public void AddColumn(AddoColumnTool column)
        {
            if (Columns == null)
            {
                Columns = new List<AddoColumnTool>();
            }
            Columns.Add(column);
        }
    }
}
