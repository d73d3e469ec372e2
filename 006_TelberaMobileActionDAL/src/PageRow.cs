/*
 * A row of an ApplicationPage, with a RowSort value and the PageColumns placed in it; the column
 * set starts empty.
 */
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class PageRow
    {
        public PageRow()
        {
            this.PageColumns = new HashSet<PageColumn>();
        }

        public long Id { get; set; }
        public long PageId { get; set; }
        public short RowSort { get; set; }

        public virtual ICollection<PageColumn> PageColumns { get; set; }
        public virtual ApplicationPage ApplicationPage { get; set; }
    }
}
