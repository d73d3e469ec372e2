/*
 * Property bag for a file button tool. It names one document file by its keys, class, number,
 * sheet, revision, format, state and file name, together with the action page, context menu page
 * and long-click action. Strings start empty except OriginalFileSize and CheckStatus, which start
 * null, and LongClickAction.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoFileButtonTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string ObjState { get; set; } = string.Empty;
        public string LuName { get; set; } = string.Empty;
        public string KeyRef { get; set; } = string.Empty;
        public string DocClass { get; set; } = string.Empty;
        public string DocNumber { get; set; } = string.Empty;
        public string DocSheet { get; set; } = string.Empty;
        /// <summary>
        /// OriginalFileSize is a string with no initializer, so it starts null, and any numeric
        /// size must be parsed from text.
        /// </summary>
        public string OriginalFileSize { get; set; }
        public string DocRev { get; set; } = string.Empty;
        public string DocFormat { get; set; } = string.Empty;
        public string DocState { get; set; } = string.Empty;
        public string DocTitle { get; set; } = string.Empty;
        public string FileExtension { get; set; } = string.Empty;
        public string DocType { get; set; } = string.Empty;
        public string LanguageCode { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public string FavoriteCount { get; set; } = string.Empty;
        public string ActionAppName { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        public bool IsFreshCopy { get; set; }
        /// <summary>
        /// HideButton and IsFreshCopy have no initializer and start false.
        /// </summary>
        public bool HideButton { get; set; }
        public string BackEndLogic { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;

        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// IfsFileViewType has no initializer and starts at the enum's zero value.
        /// </summary>
        public IFSViewType IfsFileViewType { get; set; }
        public double TextSize { get; set; } = 16;
        public short DbOption { get; set; }
        public string ContextMenuPage { get; set; } = string.Empty;
        /// <summary>
        /// The long-click action is stored as a string initialized from ActionTypes.None through
        /// ToString, so matching it against an action means comparing strings.
        /// </summary>
        public string LongClickAction { get; set; } = ActionTypes.None.ToString();
    }
}
