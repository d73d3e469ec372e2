/*
 * Holds one column of a row layout: its row and column ids, the tool placed in it with its type
 * and property text, and the back-end logic items attached to it.
 */
using System.Collections.Generic;
using Telbera.Cloud.General.Collection;
using Telbera.Cloud.General.Collection.Forms;

namespace Telbera.Cloud.General.Models.Items
{
    public class ColumnItem
    {
        public long AddoRowId { get; set; }

        public long AddoColumnId { get; set; }

        public IAddoTool AddoTool { get; set; }

        public ToolType AddoToolType { get; set; }

        public string AddoToolProperty { get; set; }

        public string AddoToolTypeName => AddoToolType.ToString();

        public AddoBackEndItem BackEndItem { get; set; }

        public List<AddoBackEndItem> ListOfBackEnd { get; set; }

        public ColumnItem()
        { }

        public ColumnItem(ToolType toolType)
        {
            AddoToolType = toolType;
        }

        /// <summary>
        /// Null items are ignored, and ListOfBackEnd stays null until the first non-null item
        /// arrives, so readers must allow for a null list.
        /// </summary>
        public void AddListOfBackEnd(AddoBackEndItem backEndItem)
        {
            if (backEndItem != null)
            {
                if (ListOfBackEnd == null)
                {
                    ListOfBackEnd = new List<AddoBackEndItem>();
                }

                ListOfBackEnd.Add(backEndItem);
            }
        }

    }
}
