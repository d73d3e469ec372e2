/*
 * One cell in a PageRow, with its tool type, ToolProperty settings text, a ColumnSort value and
 * the ColumnLogic entries attached to it. The constructor starts that set empty, so logic can be
 * added at once.
 */
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class PageColumn
    {
        public PageColumn()
        {
            this.ColumnLogics = new HashSet<ColumnLogic>();
        }

        public long Id { get; set; }
        public long RowId { get; set; }
        public int ToolTypeId { get; set; }
        public string ToolProperty { get; set; }
        public int ColumnSort { get; set; }

        public virtual ICollection<ColumnLogic> ColumnLogics { get; set; }
        public virtual CustomToolType CustomToolType { get; set; }
        public virtual PageRow PageRow { get; set; }
    }
}
