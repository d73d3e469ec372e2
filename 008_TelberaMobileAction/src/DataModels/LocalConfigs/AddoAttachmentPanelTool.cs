/*
 * Property bag for an attachment panel tool, with settable properties and defaults. Every string
 * except DisplayText starts empty rather than null, the size starts at 40 by 100, and DbOption has
 * no initializer, so it starts at zero.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoAttachmentPanelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public short DbOption { get; set; }
        /// <summary>
        /// Unlike the other strings here, DisplayText starts as "Label", so an unconfigured panel
        /// carries that word instead of an empty caption.
        /// </summary>
        public string DisplayText { get; set; } = "Label";
        public string BackEndLogic { get; set; } = string.Empty;
        public string LuName { get; set; } = string.Empty;
        public string FileObj { get; set; } = string.Empty;
        public string DocClass { get; set; } = string.Empty;
        public string DocNumber { get; set; } = string.Empty;
        public string DocSheet { get; set; } = string.Empty;
        public string DocRev { get; set; } = string.Empty;
        public string DocTitle { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public string CheckStatus { get; set; } = string.Empty;
        /// <summary>
        /// CheckStatusValue and Visibility start true, while ChooseMultipleRows is set to false,
        /// the value a bool would have anyway.
        /// </summary>
        public bool CheckStatusValue { get; set; } = true;
        public bool ChooseMultipleRows { get; set; } = false;
        public bool Visibility { get; set; } = true;

    }
}
