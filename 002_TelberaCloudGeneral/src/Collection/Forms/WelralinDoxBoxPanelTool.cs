using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Class WelralinDoxBoxPanelTool
    /// Implements the <see cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    /// </summary>
    /// <seealso cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    [DataContract]
    public class WelralinDoxBoxPanelTool : IWelralinTool
    {
        /// <summary>
        /// Gets or sets the name of the tool.
        /// </summary>
        /// <value>The name of the tool.</value>
        [DataMember]
        public string ToolName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the height of the tool.
        /// </summary>
        /// <value>The height of the tool.</value>
        [DataMember]
        public int ToolHeight { get; set; } = 40;
        /// <summary>
        /// Gets or sets the width of the tool.
        /// </summary>
        /// <value>The width of the tool.</value>
        [DataMember]
        public int ToolWidth { get; set; } = 100;
        /// <summary>
        /// Gets or sets the back end logic.
        /// </summary>
        /// <value>The back end logic.</value>
        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WelralinDoxBoxPanelTool" /> is visibility.
        /// </summary>
        /// <value><c>true</c> if visibility; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// Gets or sets the explorer columns.
        /// </summary>
        /// <value>The explorer columns.</value>
        [DataMember]
        public int ExplorerColumns { get; set; } = 1;
        /// <summary>
        /// Gets or sets the name of the lu.
        /// </summary>
        /// <value>The name of the lu.</value>
        [DataMember]
        public string LUName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the reference.
        /// </summary>
        /// <value>The reference.</value>
        [DataMember]
        public string KeyRef { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the status of the check.
        /// </summary>
        /// <value>The status of the check.</value>
        [DataMember]
        public string CheckStatus { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [check status value].
        /// </summary>
        /// <value><c>true</c> if [check status value]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool CheckStatusValue { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [database option].
        /// </summary>
        /// <value><c>true</c> if [database option]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool DbOption { get; set; }
        /// <summary>
        /// Gets or sets the type of the explorer.
        /// </summary>
        /// <value>The type of the explorer.</value>
        [DataMember]
        public FolderExplorerType ExplorerType { get; set; }
    }
}
