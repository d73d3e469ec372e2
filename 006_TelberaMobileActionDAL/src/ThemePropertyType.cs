/*
 * Names a kind of theme property with a description and an active flag, and collects the
 * ThemeProperty entities of that kind in a set that starts empty.
 */
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class ThemePropertyType
    {
        public ThemePropertyType()
        {
            this.ThemeProperties = new HashSet<ThemeProperty>();
        }

        public int Id { get; set; }
        public string PropertyTypeName { get; set; }
        public string PropertyTypeDescription { get; set; }
        public bool PropertyTypeActive { get; set; }

        public virtual ICollection<ThemeProperty> ThemeProperties { get; set; }
    }
}
