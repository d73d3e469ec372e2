/*
 * Holds the settings for a button tool that carries a phone number and a caption, as plain
 * properties implementing IAddoTool.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class AddoPhoneCallButtonTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;        
        public string DisplayText { get; set; } = "Call";
        /// <summary>
        /// Starts empty, so the tool holds a number only once a caller assigns one.
        /// </summary>
        public string PhoneNumber { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        /// <summary>
        /// Alignment defaults to Center and TextSize to 14.
        /// </summary>
        public AddoTextAlignment ToolAlignment { get; set; } = AddoTextAlignment.Center;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 14;
    }
}
