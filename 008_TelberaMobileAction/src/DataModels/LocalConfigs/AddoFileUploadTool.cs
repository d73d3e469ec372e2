/*
 * Defines a settings object that implements IAddoTool and has no logic of its own: callers read
 * and write every property directly. Most strings start as string.Empty, so they can be compared
 * or joined without a null check; CheckStatus is the exception.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoFileUploadTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public string FileObj { get; set; } = string.Empty;
        public string LuName { get; set; } = string.Empty;
        public string IFSGroupId { get; set; } = string.Empty;
        public string DocClass { get; set; } = string.Empty;
        public string Format { get; set; } = string.Empty;
        public string DocTitle { get; set; } = string.Empty;
        public string DocSheet { get; set; } = string.Empty;
        public string DocType { get; set; } = string.Empty;
        public string DocRev { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public string FileExtension { get; set; } = string.Empty;
        public string FileData { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// The defaults of 40 high and 100 wide match most of the other tool types here.
        /// </summary>
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        /// <summary>
        /// There is no initializer, so this stays null until set, unlike the other strings in this
        /// class.
        /// </summary>
        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
        public short DbOption { get; set; }
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
    }
}
