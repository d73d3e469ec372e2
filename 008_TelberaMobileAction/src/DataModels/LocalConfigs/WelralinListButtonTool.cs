/*
 * Defines a logic-free IAddoTool settings object whose strings all start non-null; its only enum
 * property, ToolAlignment, is set explicitly to AddoTextAlignment.Center.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public class WelralinListButtonTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Submit";
        public string BackEndLogic { get; set; } = string.Empty;
        public AddoTextAlignment ToolAlignment { get; set; } = AddoTextAlignment.Center;
        public int ToolHeight { get; set; } = 40;
        public int ToolWidth { get; set; } = 100;
        public string BindingName { get; set; } = string.Empty;
        public string ActionAppName { get; set; } = string.Empty;
        public string ActionPage { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        /// <summary>
        /// Starts as the literal "None", not empty, so an untouched instance reads "None".
        /// </summary>
        public string ActionType { get; set; } = "None";
        public double TextSize { get; set; } = 16;
        public bool ShowFullLength { get; set; }
        public short DbOption { get; set; }
        public bool IsFreshCopy { get; set; }
        public bool Underline { get; set; }
        public string ImageBindingName { get; set; } = string.Empty;
        public string TextFormat { get; set; } = string.Empty;
        /// <summary>
        /// FontColor and BackGroundColor start empty here, unlike AddoLabelTool's "#000000" and
        /// "#FFFFFF".
        /// </summary>
        public string FontColor { get; set; } = string.Empty;
        public string BackGroundColor { get; set; } = string.Empty;
        /// <summary>
        /// ImageVisibility starts false while Visibility starts true, and LeftMargin starts at 0.
        /// </summary>
        public bool ImageVisibility { get; set; }
        public double LeftMargin { get; set; }
    }
}
