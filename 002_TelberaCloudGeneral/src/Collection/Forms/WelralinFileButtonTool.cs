using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Class WelralinFileButtonTool
    /// Implements the <see cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    /// </summary>
    /// <seealso cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    public class WelralinFileButtonTool : IWelralinTool
    {
        /// <summary>
        /// Gets or sets the original size of the file.
        /// </summary>
        /// <value>The original size of the file.</value>
        [DataMember]
        public string OriginalFileSize { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [hide button].
        /// </summary>
        /// <value><c>true</c> if [hide button]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool HideButton { get; set; }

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
        /// Gets or sets the state of the object.
        /// </summary>
        /// <value>The state of the object.</value>
        [DataMember]
        public string ObjState { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the type of the ifs file view.
        /// </summary>
        /// <value>The type of the ifs file view.</value>
        [DataMember]
        public IFSFileType IFSFileViewType { get; set; }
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
        /// Gets or sets the document class.
        /// </summary>
        /// <value>The document class.</value>
        [DataMember]
        public string DocClass { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the document number.
        /// </summary>
        /// <value>The document number.</value>
        [DataMember]
        public string DocNumber { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the document sheet.
        /// </summary>
        /// <value>The document sheet.</value>
        [DataMember]
        public string DocSheet { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the document revision.
        /// </summary>
        /// <value>The document revision.</value>
        [DataMember]
        public string DocRev { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the document format.
        /// </summary>
        /// <value>The document format.</value>
        [DataMember]
        public string DocFormat { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the state of the document.
        /// </summary>
        /// <value>The state of the document.</value>
        [DataMember]
        public string DocState { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the document title.
        /// </summary>
        /// <value>The document title.</value>
        [DataMember]
        public string DocTitle { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the file extention.
        /// </summary>
        /// <value>The file extention.</value>
        [DataMember]
        public string FileExtention { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the type of the document.
        /// </summary>
        /// <value>The type of the document.</value>
        [DataMember]
        public string DocType { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the code of the language.
        /// </summary>
        /// <value>The code of the language.</value>
        [DataMember]
        public string LanguageCode { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        [DataMember]
        public string FileName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the favorite count.
        /// </summary>
        /// <value>The favorite count.</value>
        [DataMember]
        public string FavoriteCount { get; set; } = string.Empty;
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
        /// Gets or sets a value indicating whether this <see cref="WelralinFileButtonTool" /> is visibility.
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
    }
}
