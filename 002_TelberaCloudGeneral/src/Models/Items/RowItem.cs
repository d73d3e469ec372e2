/*
 * Holds one row with an id, a sort value, a list of columns and a back-reference to a page.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.General.Models.Items
{
    public class RowItem
    {
        public long WelralinRowId { get; set; }
        public short RowSort { get; set; }

        public void AddColumn(ColumnItem column)
        {
            if (Columns == null)
            {
                Columns = new List<ColumnItem>();
            }

            Columns.Add(column);
        }

        /// <summary>
        /// Columns is a public field that stays null until AddColumn is called.
        /// </summary>
        public List<ColumnItem> Columns;
        /// <summary>
        /// Each new row creates a fresh PageItem, and that page's Rows starts null.
        /// </summary>
        public PageItem Page { get; set; } = new PageItem();
    }
}
