using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Class WelralinImageButtonTool
    /// Implements the <see cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    /// </summary>
    /// <seealso cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    [DataContract]
    public class WelralinImageButtonTool : IWelralinTool
    {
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
        /// Gets or sets the URL text.
        /// </summary>
        /// <value>The URL text.</value>
        [DataMember]
        public string UrlText { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the status of the check.
        /// </summary>
        /// <value>The status of the check.</value>
        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets a value indicating whether [check status value].
        /// </summary>
        /// <value><c>true</c> if [check status value]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool CheckStatusValue { get; set; } = true;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WelralinImageButtonTool" /> is visibility.
        /// </summary>
        /// <value><c>true</c> if visibility; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        /// <value>The picture.</value>
        [DataMember]
        public string Picture { get; set; }
        /// <summary>
        /// Gets or sets the name of the binding.
        /// </summary>
        /// <value>The name of the binding.</value>
        [DataMember]
        public string BindingName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the back end logic.
        /// </summary>
        /// <value>The back end logic.</value>
        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the action page.
        /// </summary>
        /// <value>The action page.</value>
        [DataMember]
        public string ActionPage { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the name of the action application.
        /// </summary>
        /// <value>The name of the action application.</value>
        [DataMember]
        public string ActionAppName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets a value indicating whether [database option].
        /// </summary>
        /// <value><c>true</c> if [database option]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool DbOption { get; set; }
        /// <summary>
        /// Gets or sets the type of the action.
        /// </summary>
        /// <value>The type of the action.</value>
        [DataMember]
        public string ActionType { get; set; } = ActionTypes.None.ToString();
        /// <summary>
        /// Gets or sets the name of the image binding.
        /// </summary>
        /// <value>The name of the image binding.</value>
        [DataMember]
        public string ImageBindingName { get; set; } = string.Empty;
    }
}
