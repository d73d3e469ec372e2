/*
 * Holds a risk category picker's settings; DisplayText, ValueText and ItemControlValue all default
 * to the literal "Label", and the size defaults to 100 by 40.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoRiskCategoryPickerTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Label";
        public string ValueText { get; set; } = "Label";
        public string ItemControlValue { get; set; } = "Label";
        public string BindingName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }
}
