/*
 * Holds a GPS tool's settings with no logic; DisplayText defaults to "Text Box", the size to 100
 * by 40 and the text size to 16.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoGPSTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Text Box";
        public string BindingName { get; set; } = string.Empty;
        /// <summary>
        /// Latitude and longitude are single-precision floats that start at 0 until assigned.
        /// </summary>
        public float LatitudeValue { get; set; }
        public float LongitudeValue { get; set; }
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
    }
}
