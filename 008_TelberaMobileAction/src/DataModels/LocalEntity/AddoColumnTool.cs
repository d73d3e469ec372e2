/*
 * Local entity for one tool placed in a row column, keyed by AddoColumnId in AppsContext, with its
 * tool type kept as text.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalEntity
{
    public class AddoColumnTool
    {
        public long AddoColumnId { get; set; }
        public long AddoRowId { get; set; }
        public string AddoToolType { get; set; }
        public string AddoToolProperty { get; set; }
        public string BackEndCode { get; set; }
        public string BackEndSql { get; set; }
        public int ColumnSort { get; set; }

        public AddoColumnTool()
        {
        }

        /// <summary>
        /// Stores the ToolType member's name as text, not its numeric value.
        /// </summary>
        public AddoColumnTool(ToolType toolType)
        {
            this.AddoToolType = toolType.ToString();
        }
    }
}
