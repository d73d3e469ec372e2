/*
 * Holds the settings of a PDF button as plain properties, with no behavior of its own. It carries
 * two back-end pairs, BackEndLogic with DbOption and BackEndLogicAfter with DbOptionAfter,
 * alongside attachment fields and the action app and page. Strings start empty, the size is 100 by
 * 40 and the text size 16.
 */
using Telbera.Cloud.General.Elements.Static;

namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoPdfButtonTool : IAddoTool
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
        /// Preview, IsFreshCopy and ShowPdfAutomatically start false, and both DbOption values
        /// start at 0.
        /// </summary>
        public bool Preview { get; set; }
        public short DbOption { get; set; }
        public string BackEndLogic { get; set; } = string.Empty;
        public string BackEndLogicAfter { get; set; } = string.Empty;
        public string ActionAppName { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        public short DbOptionAfter { get; set; }
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
        public string BindingName { get; set; } = string.Empty;
        public bool IsFreshCopy { get; set; }
        public bool ShowPdfAutomatically { get; set; }
        /// <summary>
        /// Apart from Visibility, ClearPageVariables is the only flag here that starts true.
        /// </summary>
        public bool ClearPageVariables { get; set; } = true;
    }
}
