/*
 * Property bag for a doc box panel tool. It has the same member set as the file explorer panel
 * tool, but spells LuName differently and carries no data contract attributes.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoDoxBoxPanelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public string LuName { get; set; } = string.Empty;
        public string KeyRef { get; set; } = string.Empty;
        public string CheckStatus { get; set; }
        public bool CheckStatusValue { get; set; }
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// DbOption is a bool here, not a short as in most other tools, and it starts false.
        /// </summary>
        public bool DbOption { get; set; }
        public int ExplorerColumns { get; set; } = 1;
        /// <summary>
        /// ExplorerType has no initializer, so it starts at the enum's zero value; ExplorerColumns
        /// starts at 1.
        /// </summary>
        public FolderExplorerType ExplorerType { get; set; }
        public bool Visibility { get; set; } = true;
    }
}
