/*
 * Holds the settings for a number entry tool as settable properties with starting values. It has
 * no behaviour of its own and only implements IAddoTool.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class AddoNumberBoxTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;        
        public string ToolTitle { get; set; } = "Text Box";
        /// <summary>
        /// Length bounds start at 0 and 10000. The class stores them as given and does not compare
        /// them with each other.
        /// </summary>
        public int MaxLength { get; set; } = 10000;
        public int MinLength { get; set; }
        public string BindingName { get; set; } = string.Empty;
        /// <summary>
        /// Starts from the shared ToolDefault.DefaultInOut value rather than an empty string.
        /// </summary>
        public string InOut { get; set; } = Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt.ToolDefault.DefaultInOut;
        public bool IsRequired { get; set; }
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
        public double TextSize { get; set; } = 14;
        public double DisplayNumber { get; set; } 

        public bool CurrencyFormat { get; set; }
        public bool IsFocus { get; set; }
    }
}
