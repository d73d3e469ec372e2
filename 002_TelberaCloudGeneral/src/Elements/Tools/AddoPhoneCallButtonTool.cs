/*
 * Holds a phone call button's settings: the text "Call", an empty PhoneNumber, a size of 100 by
 * 40, centred alignment and a text size of 16.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoPhoneCallButtonTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Call";
        /// <summary>
        /// PhoneNumber is a plain string, and this class applies no format check to it.
        /// </summary>
        public string PhoneNumber { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public Alignment ToolAlignment { get; set; } = Alignment.Center;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
    }
}
