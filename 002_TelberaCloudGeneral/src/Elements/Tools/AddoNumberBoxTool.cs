/*
 * Holds a number box's settings as plain properties, with the title "Text Box", a size of 100 by
 * 40 and a text size of 16.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoNumberBoxTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string ToolTitle { get; set; } = "Text Box";
        public double DisplayNumber { get; set; } = 0;
        /// <summary>
        /// MaxLength defaults to 10000 and MinLength to 0; the class stores these bounds but does
        /// not check DisplayNumber against them.
        /// </summary>
        public int MaxLength { get; set; } = 10000;
        public int MinLength { get; set; }
        public string BindingName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
        public bool IsRequired { get; set; }
        public bool CurrencyFormat { get; set; }
        public bool IsFocus { get; set; }
    }
}
