/*
 * Defines a logic-free IAddoTool settings object whose strings all start empty; its size defaults
 * differ from most tools, at 100 by 100 with TextSize 14.
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class WelralinPdfButtonTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public string CustomDocTitle { get; set; } = string.Empty;
        public string CheckinButton { get; set; } = string.Empty;
        public string FileObj { get; set; } = string.Empty;
        public string LuName { get; set; } = string.Empty;
        public string IFSGroupId { get; set; } = string.Empty;
        public string PdfAttachmentClass { get; set; } = string.Empty;
        public string PdfAttachmentFormat { get; set; } = string.Empty;
        public string FormData { get; set; } = string.Empty;
        /// <summary>
        /// BackEndLogic and DbOption have separately stored After counterparts, BackEndLogicAfter
        /// and DbOptionAfter, which start empty and 0 and are not linked to the first pair.
        /// </summary>
        public string BackEndLogic { get; set; } = string.Empty;
        public string BackEndLogicAfter { get; set; } = string.Empty;
        public short DbOption { get; set; }
        public short DbOptionAfter { get; set; }
        public bool IsFreshCopy { get; set; }
        public string ActionAppName { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        /// <summary>
        /// ToolHeight starts at 100 here, not the 40 used by most tools.
        /// </summary>
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 14;
        public string BindingName { get; set; } = string.Empty;
        public bool Preview { get; set; }
        /// <summary>
        /// Apart from Visibility, ClearPageVariables is the only bool here that starts true;
        /// Preview, IsFreshCopy and ShowPdfAutomatically start false.
        /// </summary>
        public bool ClearPageVariables { get; set; } = true;
        public bool ShowPdfAutomatically { get; set; }
    }
}
