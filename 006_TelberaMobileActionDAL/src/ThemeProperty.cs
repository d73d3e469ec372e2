/*
 * One styling property of a ThemeTool, typed by a ThemePropertyType, that pairs a display name
 * with a CSS property name and a default value. IsCustomMade is nullable, so readers must handle a
 * missing value.
 */
using System;

namespace Telbera.MobileAction.DAL
{
    public partial class ThemeProperty
    {
        public int Id { get; set; }
        public int PropertyTypeId { get; set; }
        public int ToolId { get; set; }
        public string PropertyName { get; set; }
        public string PropertyDisplayName { get; set; }
        public string CssPropertyName { get; set; }
        public string DefaultValue { get; set; }
        public short PropertyStatus { get; set; }
        public Nullable<bool> IsCustomMade { get; set; }

        public virtual ThemePropertyType ThemePropertyType { get; set; }
        public virtual ThemeTool ThemeTool { get; set; }
    }
}
