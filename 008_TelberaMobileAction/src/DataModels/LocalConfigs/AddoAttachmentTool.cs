/*
 * Property bag for an attachment tool, including the header, button, text and type of a message
 * box. Every string starts empty rather than null, so a length test needs no null check.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoAttachmentTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public string CustomDocTitle { get; set; } = string.Empty;
        public string CheckinButton { get; set; } = string.Empty;
        public string FileObj { get; set; } = string.Empty;
        public string LuName { get; set; } = string.Empty;
        public string IFSGroupId { get; set; } = string.Empty;
        public string DocNumber { get; set; } = string.Empty;
        public string AttachmentSupport { get; set; } = string.Empty;
        /// <summary>
        /// ShowMessageBox is the only bool here besides Visibility that starts true; FlashAlert and
        /// ExecuteFirst have no initializer and start false.
        /// </summary>
        public bool ShowMessageBox { get; set; } = true;
        public string BackEndLogic { get; set; } = string.Empty;
        public string CustomMessage { get; set; } = string.Empty;
        public string MessageHeader { get; set; } = string.Empty;
        public string MessageButton { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        /// <summary>
        /// DbOption is a short with no initializer, so it starts at zero.
        /// </summary>
        public short DbOption { get; set; }
        public bool Visibility { get; set; } = true;
        public bool FlashAlert { get; set; }
        public bool ExecuteFirst { get; set; }
        /// <summary>
        /// TextSize is a double starting at 16, independent of ToolHeight and ToolWidth.
        /// </summary>
        public double TextSize { get; set; } = 16;
        public string MessageBoxType { get; set; } = string.Empty;
    }
}
