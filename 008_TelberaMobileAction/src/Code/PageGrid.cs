using System.Collections.Generic;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.ViewModels;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// Paging state for one list; Elements, Results and the view model stay null until assigned.
    /// </summary>
    public class PageGrid
    {
        public List<RowItem> Elements { get; set; }

        /// <summary>
        /// it should be organized per page
        /// </summary>
        public List<ActionReturnResult> Results { get; set; }

        public int CurrentPageIndex { get; set; }

        public string PageName { get; set; }

        /// <summary>
        /// total number of records
        /// </summary>
        public int RecordCount { get; set; }

        public int PageSize { get; set; }

        public CustomPageViewModel CustomPageViewModel { get; set; }

        /// <summary>
        /// what this list return in a list select
        /// </summary>
        public bool IsSelectAll { get; set; }

        /// <summary>
        /// The select-all state has been applied to the page's select boxes.
        /// </summary>
        public bool IsSelectAllRun { get; set; }

        /// <summary>
        /// The page's rows start with a select box.
        /// </summary>
        public bool IsChekcBoxCell { get; set; }

        /// <summary>
        /// The page that follows this one; null for the last.
        /// </summary>
        public PageGrid NextPage { get; set; }
    }
}
