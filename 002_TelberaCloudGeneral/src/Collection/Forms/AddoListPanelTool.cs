/*
 * Holds the serializable settings of a list panel tool: a name, display text that starts as
 * "Submit", a 100 by 40 size, a page size and a flag for choosing multiple rows. CheckStatus has
 * no initializer, so a new instance holds null there, and CheckStatusValue starts false.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoListPanelTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Submit";

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string CheckStatus { get; set; }

        [DataMember]
        public bool CheckStatusValue { get; set; }

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public int PageSize { get; set; }

        [DataMember]
        public bool ChooseMultipleRows { get; set; }
    }

}
