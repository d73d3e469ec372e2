/*
 * Property bag for a file download tool. It names a document by number, title, sheet, type,
 * revision, class, file name and extension, alongside a DocumentTool name and display settings.
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoFileDownloadTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public string DocumentTool { get; set; } = string.Empty;
        public string DocNumber { get; set; } = string.Empty;
        public string DocTitle { get; set; } = string.Empty;
        public string DocSheet { get; set; } = string.Empty;
        public string DocType { get; set; } = string.Empty;
        public string DocRev { get; set; } = string.Empty;
        public string DocClass { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public string FileExtension { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// DbOption is a short with no initializer, so it starts at zero.
        /// </summary>
        public short DbOption { get; set; }
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        /// <summary>
        /// CheckStatus starts null, unlike the other strings here, and CheckStatusValue starts
        /// false.
        /// </summary>
        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
    }
}
