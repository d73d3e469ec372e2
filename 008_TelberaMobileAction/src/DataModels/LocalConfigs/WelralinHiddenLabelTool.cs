using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Runtime.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Class WelralinHiddenLabelTool
    /// Implements the <see cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    /// </summary>
    /// <seealso cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    [DataContract]
    public class WelralinHiddenLabelTool : IWelralinTool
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
        public string DisplayText { get; set; } = "Label";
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
        /// Gets or sets the name of the binding.
        /// </summary>
        /// <value>The name of the binding.</value>
        [DataMember]
        public string BindingName { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the name of the bind system data.
        /// </summary>
        /// <value>The name of the bind system data.</value>
        [DataMember]
        public string BindSystemData { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the back end logic.
        /// </summary>
        /// <value>The back end logic.</value>
        [DataMember]
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the in out.
        /// </summary>
        /// <value>The in out.</value>
        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;
        /// <summary>
        /// Gets or sets the tool alignment.
        /// </summary>
        /// <value>The tool alignment.</value>
        [DataMember]
        public WelralinDisplayAlignment ToolAlignment { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [database option].
        /// </summary>
        /// <value><c>true</c> if [database option]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool DbOption { get; set; }
        /// <summary>
        /// Gets or sets the PDF field identifier.
        /// </summary>
        /// <value>The PDF field identifier.</value>
        [DataMember]
        public string PDFFieldId { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the size of the PDF text.
        /// </summary>
        /// <value>The size of the PDF text.</value>
        [DataMember]
        public double PDFTextSize { get; set; } = 12;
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
        /// Gets or sets a value indicating whether this <see cref="WelralinHiddenLabelTool" /> is visibility.
        /// </summary>
        /// <value><c>true</c> if visibility; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// Gets or sets the color of the PDF text.
        /// </summary>
        /// <value>The color of the PDF text.</value>
        [DataMember]
        public string PDFTextColor { get; set; } = string.Empty;
    }
}
