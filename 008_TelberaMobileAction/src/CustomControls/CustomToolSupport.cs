/*
 * Answers whether any column of a configured row is a given panel tool type. Each public predicate
 * passes one ToolType to the shared Has check, so they all share the same null and empty handling.
 */
using System.Linq;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Extensions;

namespace Telbera.MobileAction.Controls.CustomControls
{
    /// <summary>
    /// Tells which panel a configured row holds.
    /// </summary>
    public static class CustomToolSupport
    {
        public static bool IsAListPanel(WelralinRowTool row) => Has(row, ToolType.ListPanel);

        public static bool IsAnAutoFillPanel(WelralinRowTool row) => Has(row, ToolType.AutoFillPanel);

        public static bool IsAnAttachmentPanel(WelralinRowTool row) => Has(row, ToolType.AttachmentPanel);

        public static bool IsAnExpandablePanel(WelralinRowTool row) => Has(row, ToolType.ExpandablePanel);

        public static bool IsADocBoxPanel(WelralinRowTool row) => Has(row, ToolType.DocBoxPanel);

        public static bool IsFooterPanel(WelralinRowTool row) => Has(row, ToolType.FooterPanel);

        public static bool IsFileExplorerPanel(WelralinRowTool row) => Has(row, ToolType.FileExplorerPanel);

        /// <summary>
        /// A null row or null Columns makes the ?. chain yield null, and == true turns that into
        /// false; an empty column list also gives false. One matching column is enough, so a row
        /// that mixes column types can satisfy several predicates at once.
        /// </summary>
        private static bool Has(WelralinRowTool row, ToolType type) =>
            row?.Columns?.Any(e => e.AddoToolType.ToEnum<ToolType>() == type) == true;
    }
}
