/*
 * Names a page type with a category and an active flag, and lists the ApplicationPages that use
 * it, starting with an empty set.
 */
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class PageType
    {
        public PageType()
        {
            this.ApplicationPages = new HashSet<ApplicationPage>();
        }

        public int Id { get; set; }
        public string PageTypeName { get; set; }
        public string PageTypeCategory { get; set; }
        public bool PageTypeActive { get; set; }

        public virtual ICollection<ApplicationPage> ApplicationPages { get; set; }
    }
}
