/*
 * Parses a '^'-separated string into a condition together with a target app name and action page.
 */
using System;

namespace Telbera.MobileAction.Code
{
    public class SubmitActionCondition
    {
        public FormatStatus Condition { get; set; }

        public string AppName { get; set; }

        public string ActionPage { get; set; }

        public static SubmitActionCondition Parse(string value)
        {
            SubmitActionCondition result = null;
            if (String.IsNullOrEmpty(value) == false)
            {
                // String.Split keeps empty fields, so "a^^c^d^e^f" still has six parts.
                var values = value.Split('^');
                // Exactly six parts are required. "a^b^c^d^e^f" maps, in order, to BindingName,
                // Condition, Value, DataType, AppName and ActionPage. Five or seven parts, or a
                // null or empty input, give null.
                if (values.Length == 6)
                {
                    result = new SubmitActionCondition()
                    {
                        Condition = new FormatStatus
                        {
                            BindingName = values[0],
                            Condition = QuickAccess.GetWelralinOperator(values[1]),
                            Value = values[2],
                            DataType = QuickAccess.GetWelralinDataType(values[3]),
                        },
                        AppName = values[4],
                        ActionPage = values[5],
                    };
                }
            }

            return result;
        }
    }
}
