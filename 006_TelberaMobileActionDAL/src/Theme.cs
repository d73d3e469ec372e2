/*
 * A customer's theme: a name, a status number, a nullable version number and the whole definition
 * as XML text. Environments pick a theme through their nullable ThemeId, and the theme lists them.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class Theme
    {
        public Theme()
        {
            this.Environments = new HashSet<Environment>();
        }

        public int Id { get; set; }
        public string ThemeName { get; set; }
        public int Status { get; set; }
        public string XmlDefinition { get; set; }
        public int CustomerId { get; set; }
        public Nullable<long> ThemeVersionNumber { get; set; }

        public virtual Customer Customer { get; set; }
        public virtual ICollection<Environment> Environments { get; set; }
    }
}
