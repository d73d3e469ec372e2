/*
 * Holds the settings for a risk element tool, as plain properties implementing IAddoTool. These
 * cover consequence and probability labels, the selected risk controls and PDF-related
 * identifiers.
 */
using Telbera.MobileAction.Models;
using System.Collections.Generic;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class AddoRiskElementControlTool : IAddoTool
    {
        /// <summary>
        /// IsPdfTool and IsPDFTool further down are separate properties, and each holds its own
        /// value.
        /// </summary>
        public bool IsPdfTool { get; set; }
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = string.Empty;
        public string DefaultText { get; set; } = string.Empty;
        public List<string> Consequences { get; set; } = new List<string>();
        public List<string> Probabilities { get; set; } = new List<string>();
        /// <summary>
        /// Consequences and Probabilities start as empty lists, but this one stays null until it is
        /// assigned.
        /// </summary>
        public List<RiskCategoryItem> SelectedRiskControls { get; set; } 
        public string PDFActivityId { get; set; } = string.Empty;
        public string PDFRiskLevelId { get; set; } = string.Empty;
        public bool IsPDFTool { get; set; }
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }
}
