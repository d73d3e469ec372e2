/*
 * A styled tool, grouped under one ThemeToolCategory and owning its ThemeProperty set. It has a
 * class name, a display name and an active flag. IsCustomTool is a short and IsCustomMade is a
 * nullable bool, and the two are separate fields.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class ThemeTool
    {
        public ThemeTool()
        {
            this.ThemeProperties = new HashSet<ThemeProperty>();
        }

        public int Id { get; set; }
        public string ToolName { get; set; }
        public string ClassName { get; set; }
        public int ThemeToolCategoryId { get; set; }
        public bool ToolActive { get; set; }
        public string ToolDisplayName { get; set; }
        public short IsCustomTool { get; set; }
        public Nullable<bool> IsCustomMade { get; set; }

        public virtual ICollection<ThemeProperty> ThemeProperties { get; set; }
        public virtual ThemeToolCategory ThemeToolCategory { get; set; }
    }
}
