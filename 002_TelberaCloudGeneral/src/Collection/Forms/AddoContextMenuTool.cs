using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Context menu holder that only apples to inside a List View element.
    /// </summary>
    [DataContract]
    public class AddoContextMenuTool : IAddoTool
    {
        /// <summary>
        /// Only the shared tool settings; this menu keeps no items of its own.
        /// </summary>
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string BindingName { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;
        
        /// <summary>
        /// Binding direction comes from the shared default, as in the other tools.
        /// </summary>
        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut; //Binding type in-out (in= default)

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        /// <summary>
        /// Visible by default, with CheckStatus empty and CheckStatusValue true.
        /// </summary>
        [DataMember]
        public bool Visibility { get; set; } = true;
    }
}
