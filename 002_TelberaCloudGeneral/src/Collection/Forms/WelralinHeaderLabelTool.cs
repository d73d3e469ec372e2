using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Class WelralinHeaderLabelTool
    /// Implements the <see cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    /// </summary>
    /// <seealso cref="Telbera.Cloud.General.Collection.Forms.IWelralinTool" />
    [DataContract]
    public class WelralinHeaderLabelTool : IWelralinTool
    {
        /// <summary>
        /// Gets or sets a value indicating whether [image visibility].
        /// </summary>
        /// <value><c>true</c> if [image visibility]; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool ImageVisibility { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="WelralinHeaderLabelTool" /> is visible color box.
        /// </summary>
        /// <value><c>true</c> if visible color box; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool IsVisibleColorBox { get; set; }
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
        /// Gets or sets the in out.
        /// </summary>
        /// <value>The in out.</value>
        [DataMember]
        public string InOut { get; set; } = ToolDefault.DefaultInOut;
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
        /// Gets or sets a value indicating whether this <see cref="WelralinHeaderLabelTool" /> is visibility.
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
        /// Gets or sets the tool alignment.
        /// </summary>
        /// <value>The tool alignment.</value>
        [DataMember]
        public WelralinTextAlignment ToolAlignment { get; set; }
        /// <summary>
        /// Gets or sets the text format.
        /// </summary>
        /// <value>The text format.</value>
        [DataMember]
        public string TextFormat { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the color of the font.
        /// </summary>
        /// <value>The color of the font.</value>
        [DataMember]
        public string FontColor { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the color of the back ground.
        /// </summary>
        /// <value>The color of the back ground.</value>
        [DataMember]
        public string BackGroundColor { get; set; } = string.Empty;
        /// <summary>
        /// Gets or sets the picture.
        /// </summary>
        /// <value>The picture.</value>
        [DataMember]
        public string Picture { get; set; }
        /// <summary>
        /// Gets or sets the name of the image binding.
        /// </summary>
        /// <value>The name of the image binding.</value>
        [DataMember]
        public string ImageBindingName { get; set; } = string.Empty;
    }
}
