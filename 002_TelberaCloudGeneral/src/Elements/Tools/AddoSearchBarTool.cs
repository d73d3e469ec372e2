/*
 * Holds a search bar's settings as plain properties. The placeholder, clear text, count label and
 * bindings are strings that start empty, the size is 100 by 40 and the text size 16.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoSearchBarTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string PlaceHolderText { get; set; } = string.Empty;
        public string ActionAppName { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        public string ClearText { get; set; } = string.Empty;
        public string CountLabel { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
        public short DbOption { get; set; }
        public bool IsRequired { get; set; }
        public bool IsFreshCopy { get; set; }
        /// <summary>
        /// PageSize defaults to 20 and MaxPage to 5; both are stored as given with no range check,
        /// and DisablePaging starts false.
        /// </summary>
        public int PageSize { get; set; } = 20;
        public int MaxPage { get; set; } = 5;
        public bool IsFocus { get; set; }
        public bool DisablePaging { get; set; }
    }
}
