/*
 * Holds layout data: a condition record made only of strings, and a child container whose Children
 * list starts empty while ListPages stays null until set.
 */
using System.Collections.Generic;
using Telbera.MobileAction.Controls;

namespace Telbera.MobileAction.Code
{
    public class ConditionItem
    {
        public string Condition { get; set; }
        public string ConditionType { get; set; }
        public string ConditionValue { get; set; }
        public string CurrentValue { get; set; }

    }

    public class ChildItem
    {
        public bool HideChildElements { get; set; }

        public List<RowItem> Children { get; set; } = new List<RowItem>();

        public List<PageGrid> ListPages { get; set; }
    }
}
