/*
 * Property bag for an email send-to tool holding its caption, placeholder, binding name, size and
 * text size.
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoEmailSendToTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        /// <summary>
        /// DisplayText starts as "Text Box", not empty, while IsRequired and IsFocus have no
        /// initializer and start false.
        /// </summary>
        public string DisplayText { get; set; } = "Text Box";
        public string PlaceHolderText { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 16;
        public bool IsRequired { get; set; }
        public bool IsFocus { get; set; }
    }
}
