/*
 * Places one form tool at a row and column pair. It keeps the tool object, its ToolType, a raw
 * property string and back-end items. This class carries no data contract attributes. The ToolType
 * constructor fills AddoTool through AddoToolTypeSet. The parameterless one leaves AddoTool null
 * and AddoToolType at the enum's zero value.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.General.Collection.Forms
{
    public class AddoColumnTool
    {
        public long AddoRowId { get; set; }

        public long AddoColumnId { get; set; }

        public IAddoTool AddoTool { get; set; }

        public ToolType AddoToolType { get; set; }

        /// <summary>
        /// Computed on each read from AddoToolType, so it cannot drift from it and has no setter.
        /// </summary>
        public string AddoToolTypeName { get { return AddoToolType.ToString(); } }

        public string AddoToolProperty { get; set; }

        public AddoBackEndItem BackEndItem { get; set; }

        public List<AddoBackEndItem> ListOfBackEnd { get; set; }

        public AddoColumnTool()
        {

        }

        public AddoColumnTool(ToolType toolType)
        {
            this.AddoToolType = toolType;
            this.AddoTool = AddoToolTypeSet.SetAddoTool(toolType);
        }

        /// <summary>
        /// Null or empty codes are skipped. The list is created on first use, so ListOfBackEnd
        /// stays null until something is added. Duplicates are not checked. The ActionStyle is
        /// saved as its member name.
        /// </summary>
        public void AddListOfBackEnd(string backEndCode, string backEndLogic, ActionStyle actionStyle)
        {
            if (!string.IsNullOrEmpty(backEndCode))
            {
                if (this.ListOfBackEnd == null)
                    this.ListOfBackEnd = new List<AddoBackEndItem>();

                this.ListOfBackEnd.Add(new AddoBackEndItem()
                {
                    BackEndCode = backEndCode,
                    BackEndLogic = backEndLogic,
                    ActionStyleCode = actionStyle.ToString()
                });
            }
        }

        /// <summary>
        /// A null item is ignored. Otherwise the same reference is appended, after creating the
        /// list if needed.
        /// </summary>
        public void AddListOfBackEnd(AddoBackEndItem backEndItem)
        {
            if (backEndItem != null)
            {
                if (this.ListOfBackEnd == null)
                    this.ListOfBackEnd = new List<AddoBackEndItem>();

                this.ListOfBackEnd.Add(backEndItem);
            }
        }
    }
}
