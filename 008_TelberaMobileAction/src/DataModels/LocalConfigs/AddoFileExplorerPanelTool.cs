/*
 * File explorer panel settings marked as a data contract with every property a DataMember, so a
 * DataContractSerializer writes all of them. That serializer skips constructors, so when a member
 * is absent from the data, ExplorerColumns falls back to 0 and Visibility to false, not to 1 and
 * true.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Defining a file explorer panel to display the files related to a form.
    /// </summary>
    [DataContract]
    public class AddoFileExplorerPanelTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;
          
        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string CheckStatus { get; set; }

        [DataMember]
        public bool CheckStatusValue { get; set; }

        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;

        [DataMember]
        public bool Visibility { get; set; } = true;

        /// <summary>
        /// DbOption is a bool explicitly set to false, matching the bool DbOption of the doc box
        /// panel tool.
        /// </summary>
        [DataMember]
        public bool DbOption { get; set; } = false;

        /// <summary>
        /// ExplorerColumns starts at 1 for instances built with new.
        /// </summary>
        [DataMember]
        public int ExplorerColumns { get; set; } = 1;

        // Addition Variables
        
        [DataMember]
        public FolderExplorerType ExplorerType { get; set; }

        /// <summary>
        /// LUName is spelled with a capital U, and a DataMember takes the property name by default,
        /// so it serializes under a different name than LuName elsewhere.
        /// </summary>
        [DataMember]
        public string LUName { get; set; } = string.Empty; //Entity name

        [DataMember]
        public string KeyRef { get; set; } = string.Empty; //Enitity Primary Key COlumn Name

    }
}
