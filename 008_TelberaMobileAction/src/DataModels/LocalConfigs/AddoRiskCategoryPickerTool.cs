/*
 * Holds the settings for a risk category picker tool, as plain properties implementing IAddoTool.
 * It pairs display text and value text with a binding.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class AddoRiskCategoryPickerTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        /// <summary>
        /// These text fields start as empty strings rather than null.
        /// </summary>
        public string DisplayText { get; set; } = "";
        public string ValueText { get; set; } = "";
        public string ItemControlValue { get; set; } = "";
        public string BindingName { get; set; } = string.Empty;
        /// <summary>
        /// Takes the shared ToolDefault.DefaultInOut as its starting value.
        /// </summary>
        public string InOut { get; set; } = ToolDefault.DefaultInOut;
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }
}
