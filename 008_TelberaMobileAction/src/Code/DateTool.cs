using System;
using System.Globalization;
using Telbera.Common.Code;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// The date a date tool holds; its value is the date in the tool's configured format, or as the
    /// current culture writes it when the tool has none.
    /// </summary>
    public class DateTool
    {
        public DateTime? DateValue { get; set; }

        public string DateFormat { get; set; }

        public string DateToolValue => !DateValue.HasValue ? string.Empty
            : string.IsNullOrEmpty(DateFormat) ? LocaleService.ToDateString(DateValue.Value) : DateValue.Value.ToString(DateFormat, CultureInfo.InvariantCulture);
    }
}
