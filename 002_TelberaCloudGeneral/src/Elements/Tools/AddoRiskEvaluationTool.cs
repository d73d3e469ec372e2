/*
 * Holds a risk evaluation tool's settings, with the text "Text Box" and a size of 100 by 40.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public class AddoRiskEvaluationTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public string DisplayText { get; set; } = "Text Box";
        public int ToolHeight { get; set; } = 40;

        public int ToolWidth { get; set; } = 100;

        /// <summary>
        /// EvaluationType is a free string that defaults to "Text"; CheckStatus starts empty and
        /// CheckStatusValue starts true.
        /// </summary>
        public string EvaluationType { get; set; } = "Text";
        public string BindingName { get; set; } = string.Empty;
        public string CheckStatus { get; set; } = string.Empty;
        public bool CheckStatusValue { get; set; } = true;
        public bool Visibility { get; set; } = true;
    }
}
