/*
 * Holds a radio button group's settings as plain properties. The items, default value and bindings
 * are strings that start empty, the size is 100 by 40, and the group starts visible.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoRadioButtonsTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string ListOfItems { get; set; } = string.Empty;
        public string DefaultValue { get; set; } = string.Empty;
        public string ActionType { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        public string BindingValue { get; set; } = string.Empty;
        public string BindingText { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public string CheckStatus { get; set; } = string.Empty;
        public bool CheckStatusValue { get; set; } = true;
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// TextSize defaults to 12 here, below the 16 most tools use, while ButtonSize defaults to
        /// 16.
        /// </summary>
        public double TextSize { get; set; } = 12;
        /// <summary>
        /// Orientation is a free string that starts empty, not an enum, so any value is stored as
        /// given.
        /// </summary>
        public string Orientation { get; set; } = string.Empty;
        public short DbOption { get; set; }
        public double ButtonSize { get; set; } = 16;
    }
}
