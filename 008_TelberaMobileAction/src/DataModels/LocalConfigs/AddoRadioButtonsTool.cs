/*
 * Holds the settings for a radio button group tool, as plain properties implementing IAddoTool.
 * These cover the item list, data binding names, layout and check state. All string properties
 * start empty rather than null.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class AddoRadioButtonsTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public short DbOption { get; set; }
        /// <summary>
        /// The items and the default value are each stored as one raw string, and this class does
        /// not split or parse them.
        /// </summary>
        public string ListOfItems { get; set; } = string.Empty;
        public string DefaultValue { get; set; } = string.Empty;
        public string ActionType { get; set; } = string.Empty;
        public string BindingName { get; set; } = string.Empty;
        public string BindingValue { get; set; } = string.Empty;
        public string BindingText { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        
        
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public string Orientation { get; set; } = string.Empty;
       
        public double TextSize { get; set; } = 14;
        /// <summary>
        /// ButtonSize starts at 16, two above the default TextSize of 14.
        /// </summary>
        public double ButtonSize { get; set; } = 16;

        public string CheckStatus { get; set; } = string.Empty;
        /// <summary>
        /// Defaults to true even while CheckStatus is still empty.
        /// </summary>
        public bool CheckStatusValue { get; set; } = true;
        public bool Visibility { get; set; } = true;
    }
}
