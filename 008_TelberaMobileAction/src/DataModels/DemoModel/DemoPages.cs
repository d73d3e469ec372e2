/*
 * Enumerates the demo pages, each carrying a Description attribute that can be read by reflection
 * for display.
 */
using System.ComponentModel;

namespace Telbera.MobileAction.DataModels.DemoModel
{
    /// <summary>
    /// Values follow declaration order, so HomePage is 0 and Evaluation is 4, and reordering the
    /// members changes their numbers.
    /// </summary>
    public enum DemoPages
    {
        [Description("HomePage - Showing small samples of jobs")]
        HomePage,
        [Description("Work Order Tutorial")]
        WorkOrder,
        [Description("Library Tutorial")]
        Library,
        [Description("Preset Tutorial")]
        Questions,
        [Description("Evaluations & Actions Tutorial")]
        Evaluation
    }
}
