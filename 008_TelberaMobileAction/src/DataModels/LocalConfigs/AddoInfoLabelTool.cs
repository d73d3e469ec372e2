/*
 * Defines a label settings object that implements IAddoTool and has no logic of its own; every
 * string property starts non-null, and DisplayText starts as "Label".
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class AddoInfoLabelTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Label";
        /// <summary>
        /// TextSize is a string here, not the double used by several other tools, so any numeric
        /// use has to parse it first.
        /// </summary>
        public string TextSize { get; set; } = string.Empty;
        public string TextFormat { get; set; } = string.Empty;
        public string FontColor { get; set; } = string.Empty;
        public string BackGroundColor { get; set; } = string.Empty;
        public string LabelStatus { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        public string BindSystemData { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        /// <summary>
        /// There is no initializer, so this holds the enum's zero value until set.
        /// </summary>
        public WelralinDisplayAlignment ToolAlignment { get; set; }
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public int DisplayMaxLength { get; set; } = 250;
        /// <summary>
        /// DbOption is a short starting at 0 here, whereas AddoLabelTool declares a property of the
        /// same name as bool.
        /// </summary>
        public short DbOption { get; set; }
        public string PDFFieldId { get; set; } = string.Empty;
        public double PDFTextSize { get; set; } = 16;
        public string PDFTextColor { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        public bool CurrencyFormat { get; set; }
        public bool DisplayMultipleInfo { get; set; }
        public bool ReadMore { get; set; }
    }
}
