using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Class WelralinFileUploadTool
    /// Implements the <see cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    /// </summary>
    /// <seealso cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    public class WelralinFileUploadTool : IWelralinTool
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
        /// Gets or sets the file object.
        /// </summary>
        /// <value>The file object.</value>
        [DataMember]
        public string FileObj { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the name of the lu.
        /// </summary>
        /// <value>The name of the lu.</value>
        [DataMember]
        public string LUName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the ifs group unique identifier.
        /// </summary>
        /// <value>The ifs group unique identifier.</value>
        [DataMember]
        public string IFSGroupId { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the document class.
        /// </summary>
        /// <value>The document class.</value>
        [DataMember]
        public string DocClass { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the format.
        /// </summary>
        /// <value>The format.</value>
        [DataMember]
        public string Format { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the document title.
        /// </summary>
        /// <value>The document title.</value>
        [DataMember]
        public string DocTitle { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the document sheet.
        /// </summary>
        /// <value>The document sheet.</value>
        [DataMember]
        public string DocSheet { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the type of the document.
        /// </summary>
        /// <value>The type of the document.</value>
        [DataMember]
        public string DocType { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the document revision.
        /// </summary>
        /// <value>The document revision.</value>
        [DataMember]
        public string DocRev { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        [DataMember]
        public string FileName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the file extension.
        /// </summary>
        /// <value>The file extension.</value>
        [DataMember]
        public string FileExtension { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the file data.
        /// </summary>
        /// <value>The file data.</value>
        [DataMember]
        public string FileData { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the back end logic.
        /// </summary>
        /// <value>The back end logic.</value>
        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WelralinFileUploadTool" /> is visibility.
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
    }
}
