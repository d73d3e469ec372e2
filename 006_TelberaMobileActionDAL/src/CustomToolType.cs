/*
 * Names a tool type by ToolTypeCode. It links to many PageColumns. Customer also holds a
 * collection of these types, so customers and tool types link many to many.
 */
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class CustomToolType
    {
        public CustomToolType()
        {
            this.PageColumns = new HashSet<PageColumn>();
            this.Customers = new HashSet<Customer>();
        }

        public int Id { get; set; }
        public string ToolTypeCode { get; set; }
    
        public virtual ICollection<PageColumn> PageColumns { get; set; }
        public virtual ICollection<Customer> Customers { get; set; }
    }
}
