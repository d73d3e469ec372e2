/*
 * Defines a logic-free IAddoTool settings object whose strings all start non-null; ScannerType
 * starts as "Barcode" and DisplayText as "Text Box".
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoScannerTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Text Box";
        public string BindingName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;

        public int ToolWidth { get; set; } = 100;

        public string QrCodeBindingTools { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        public bool LaunchOnPageLoad { get; set; }
        public bool IsFreshCopy { get; set; }
        public string ActionAppName { get; set; } = string.Empty;

        public string ActionPage { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        public double TextSize { get; set; } = 16;
        /// <summary>
        /// DbOption is a short starting at 0, and TextSize is a double starting at 16.
        /// </summary>
        public short DbOption { get; set; }
        public bool ActionStatus { get; set; }
        public bool ListMatch { get; set; }
        public string ScannerType { get; set; } = "Barcode";
    }
}
