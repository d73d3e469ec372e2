/*
 * Pairs a display string with a VersionEnum string for one version entry and lists the
 * environments whose IfsVersion it is.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class IfsVersion
    {
        public IfsVersion()
        {
            this.Environments = new HashSet<Environment>();
        }

        public int Id { get; set; }
        public string VersionDisplay { get; set; }
        public string VersionEnum { get; set; }

        public virtual ICollection<Environment> Environments { get; set; }
    }
}
