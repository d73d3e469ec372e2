/*
 * Pairs a picker's display text with the field and value pairs bound to it, each one flagged as a
 * key value or not.
 */
using System.Collections.Generic;

namespace Telbera.MobileAction.Code
{
    public class PickerBindingItem
    {
        public string BindingText { get; set; }

        public List<PickerBindingValue> BindingValues { get; set; }
    }

    public class PickerBindingValue
    {
        public string Field { get; set; }

        public string Value { get; set; }

        public bool IsKeyValue { get; set; }
    }
}
