using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;

namespace Telbera.MobileAction.ViewModels
{
    public partial class CustomPageViewModel : RefreshableViewModel<object>
    {
        /// <summary>
        /// Every tool of the page's rows, with the tools of their child rows.
        /// </summary>
        private List<CustomTool> GetAllTools()
        {
            return GetAllTools(Rows);
        }

        private static List<CustomTool> GetAllTools(List<RowItem> rows)
        {
            var tools = new List<CustomTool>();
            foreach (var tool in rows?.SelectMany(e => e.Columns) ?? Enumerable.Empty<CustomTool>())
            {
                tools.Add(tool);
                tools.AddRange(GetAllTools(tool.CustomToolItem?.ChildElements));
            }

            return tools;
        }

        /// <summary>
        /// Applies the tool's own format statuses: the format of each status whose condition its
        /// value meets, the default of each other.
        /// </summary>
        private Task SingleToolFormatChange(CustomTool tool)
        {
            var toolItem = tool?.CustomToolItem;
            foreach (var status in toolItem?.FormatStatusList ?? new List<FormatStatus>())
            {
                toolItem.ChangeFormats(status.ToolFormat, QuickAccess.IsConditionMatch(status, toolItem.ToolValue));
            }

            return Task.CompletedTask;
        }
    }
}
