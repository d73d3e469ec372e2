/*
 * Holds a picture box's name, text, size and URL.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoPictureBoxTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public string UrlText { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// Picture, ImageBindingName and BindingName have no initializer and stay null until set,
        /// while UrlText and DisplayText start empty.
        /// </summary>
        public string Picture { get; set; }
        public string ImageBindingName{ get; set; }
        public string BindingName { get; set; }
    }
}
