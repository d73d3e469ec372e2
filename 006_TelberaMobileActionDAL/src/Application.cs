/*
 * Holds one application row: identity values, display settings, an optional ParentId, a version
 * number and a title alignment string. It links to one Environment and to sets of presentation
 * objects and pages. MobileActionDbEntities exposes these rows through its Applications set.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class Application
    {
        public Application()
        {
            // Both collections start empty, never null, so a new Application can take pages and
            // objects before it is saved.
            this.PresentationObjects = new HashSet<PresentationObject>();
            this.ApplicationPages = new HashSet<ApplicationPage>();
        }

        public long Id { get; set; }
        public System.Guid AppGuidId { get; set; }
        public int EnvironmentId { get; set; }
        public string ApplicationName { get; set; }
        public short AppsSort { get; set; }
        public byte AppActive { get; set; }
        public int FontSize { get; set; }
        public string MainPageTitle { get; set; }
        public Nullable<long> ParentId { get; set; }
        public long AppVersion { get; set; }
        public string PageTitleAlignment { get; set; }
    
        public virtual Environment Environment { get; set; }
        public virtual ICollection<PresentationObject> PresentationObjects { get; set; }
        public virtual ICollection<ApplicationPage> ApplicationPages { get; set; }
    }
}
