using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Class WelralinFolderButtonTool
    /// Implements the <see cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    /// </summary>
    /// <seealso cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    public class WelralinFolderButtonTool : IWelralinTool
    {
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
        /// Gets or sets the name of the tool.
        /// </summary>
        /// <value>The name of the tool.</value>
        [DataMember]
        public string ToolName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        /// <value>The display text.</value>
        [DataMember]
        public string DisplayText { get; set; } = string.Empty;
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
        /// Gets or sets the folder property list.
        /// </summary>
        /// <value>The folder property list.</value>
        [DataMember]
        public string FolderPropertyList { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the back end logic.
        /// </summary>
        /// <value>The back end logic.</value>
        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WelralinFolderButtonTool" /> is visibility.
        /// </summary>
        /// <value><c>true</c> if visibility; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// Gets or sets the size of the text.
        /// </summary>
        /// <value>The size of the text.</value>
        [DataMember]
        public double TextSize { get; set; } = 12;
        /// <summary>
        /// Gets or sets the context menu page.
        /// </summary>
        /// <value>The context menu page.</value>
        [DataMember]
        public string ContextMenuPage { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the long click action.
        /// </summary>
        /// <value>The long click action.</value>
        [DataMember]
        public string LongClickAction { get; set; } = ActionTypes.None.ToString();
        /// <summary>
        /// Gets or sets the name of the action application.
        /// </summary>
        /// <value>The name of the action application.</value>
        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the action page.
        /// </summary>
        /// <value>The action page.</value>
        [DataMember]
        public string ActionPage { get; set; } = string.Empty;
    }
}
