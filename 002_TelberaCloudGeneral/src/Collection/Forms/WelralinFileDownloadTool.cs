using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Settings for a file download control, kept as one of the IWelralinTool kinds. The class has
    /// no DataContract attribute, so DataContractSerializer treats it as a plain type and
    /// serializes every public read/write property by name; the DataMember attributes have no
    /// effect here. A new public property with a setter therefore joins the wire format at once.
    /// Deserialization does not run property initializers, so a member absent from the input ends
    /// as null, 0 or false rather than its default here. For example, ToolHeight would be 0 instead
    /// of 40, ToolWidth 0 instead of 100, Visibility false instead of true, and the text fields
    /// null instead of empty. CheckStatus has no initializer, so a newly built instance also starts
    /// with it null, and CheckStatusValue and DbOption start false.
    /// </summary>
    public class WelralinFileDownloadTool : IWelralinTool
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
        /// Gets or sets the document number.
        /// </summary>
        /// <value>The document number.</value>
        [DataMember]
        public string DocNumber { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the document tool.
        /// </summary>
        /// <value>The document tool.</value>
        [DataMember]
        public string DocumentTool { get; set; } = string.Empty;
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
        /// Gets or sets the document class.
        /// </summary>
        /// <value>The document class.</value>
        [DataMember]
        public string DocClass { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        [DataMember]
        public string FileName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the back end logic.
        /// </summary>
        /// <value>The back end logic.</value>
        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WelralinFileDownloadTool" /> is visibility.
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
