/*
 * Groups ThemeTools under a category name. Order, status and the custom-made flag are all
 * nullable, so any of them may be absent and readers must allow for null.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class ThemeToolCategory
    {
        public ThemeToolCategory()
        {
            this.ThemeTools = new HashSet<ThemeTool>();
        }

        public int Id { get; set; }
        public string ThemeCategoryName { get; set; }
        public Nullable<int> ThemeCategoryOrder { get; set; }
        public Nullable<int> ThemeCategoryStatus { get; set; }
        public Nullable<bool> IsCustomMade { get; set; }

        public virtual ICollection<ThemeTool> ThemeTools { get; set; }
    }
}
