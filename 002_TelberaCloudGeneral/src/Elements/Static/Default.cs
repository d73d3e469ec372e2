using System.Collections.Generic;
using Telbera.Cloud.General.Collection.Forms;

namespace Telbera.Cloud.General.Elements.Static
{
    /// <summary>
    /// Default values shared by the configuration models: fonts, font sizes and today's date.
    /// </summary>
    public static class Default
    {
        public static Dictionary<string, WelralinFont> DefaultFontTypes => AddoToolTypeSet.AddoFontTypes;

        /// <summary>
        /// The font sizes an app or page can choose from.
        /// </summary>
        public static List<int> FontSizes => new List<int> { 10, 12, 14, 16, 18, 20, 22, 24 };

        public static string GetCurrentDate => ToolDefault.GetCurrentDate;
    }
}
