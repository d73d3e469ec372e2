/*
 * Names the demo apps, each labelled by a Description attribute.
 */
using System.ComponentModel;

namespace Telbera.MobileAction.DataModels.DemoModel
{
    public enum DemoApps
    {
        [Description("Safe Job Analysis")]
        SJA
    }
}
