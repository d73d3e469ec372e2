using System;
using Telbera.Common.Code;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// The date a date tool holds; its value is the date as the current culture writes it.
    /// </summary>
    public class DateTool
    {
        public DateTime? DateValue { get; set; }

        public string DateToolValue => DateValue.HasValue ? LocaleService.ToDateString(DateValue.Value) : string.Empty;
    }
}
