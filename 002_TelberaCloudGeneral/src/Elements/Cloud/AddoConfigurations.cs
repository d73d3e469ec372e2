/*
 * Groups one environment item with its application items and a flag saying whether service mode is
 * on.
 */
using System.Collections.Generic;
using Telbera.Cloud.General.Models.Items;

namespace Telbera.Cloud.General.Elements.Cloud
{
    public class AddoConfigurations
    {
        public EnvironmentItem Environment { get; set; }
        public List<ApplicationItem> Applications { get; set; }
        public bool IsServiceMode { get; set; }
    }
}
