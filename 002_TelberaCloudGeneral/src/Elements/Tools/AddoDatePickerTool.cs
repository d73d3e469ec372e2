/*
 * Holds the settings of a date picker tool: the shown date and time, whether to use the current
 * ones, a date condition, maximum and minimum dates, format and binding.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoDatePickerTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string ToolTitle { get; set; } = "Text Box";
        /// <summary>
        /// DisplayDate, MaxDate and MinDate each read Default.GetCurrentDate when an instance is
        /// constructed, not when the property is read.
        /// </summary>
        public string DisplayDate { get; set; } = Default.GetCurrentDate;
        public bool CurrentDate { get; set; } = true;
        public bool DateEnableDisable { get; set; } = true;
        public bool UseDateCondition { get; set; }
        /// <summary>
        /// Time text is "00:00", with CurrentTime true by default.
        /// </summary>
        public string DisplayTime { get; set; } = "00:00";
        public bool CurrentTime { get; set; } = true;
        /// <summary>
        /// The condition is held as the text "=" by default, and UseDateCondition starts false.
        /// </summary>
        public string DateCondition { get; set; } = "=";
        public string DateSelection { get; set; } = "Date";
        public string MaxDate { get; set; } = Default.GetCurrentDate;
        public string MinDate { get; set; } = Default.GetCurrentDate;
        public string DateFormat { get; set; } = string.Empty;
        public bool ForceFormat { get; set; }
        public string BindingName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
        public bool IsFocus { get; set; }
    }
}
