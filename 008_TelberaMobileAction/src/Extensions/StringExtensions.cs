/*
 * Converts strings to enums, numbers, booleans, dates and times, and falls back to a fixed default
 * when parsing fails. Each numeric converter trims the text and tries the framework TryParse with
 * the current culture. If that fails and IsANumber accepts the text, it converts what
 * GetNumberValue returns for the culture named by LocaleService. Otherwise it returns zero. The
 * other defaults are false, 1/1/1900 or the current time.
 */
using Telbera.Common.Code;
using Telbera.MobileAction.Code;
using System;
using System.Xml.XPath;
using Xamarin.Forms;

namespace Telbera.MobileAction.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Matching is case-insensitive, and numeric strings are accepted. Null or empty input
        /// parses the name "default", so T needs a member of that name, or Enum.Parse throws
        /// ArgumentException, as it does for any unknown name.
        /// </summary>
        public static T ToEnum<T>(this string value)
        {
            if (!String.IsNullOrEmpty(value))
                return (T)Enum.Parse(typeof(T), value, true);
            else
                return (T)Enum.Parse(typeof(T), "default", true);

        }

        /// <summary>
        /// Text that TryParse rejects, such as an out-of-range number, goes to the fallback. There,
        /// Convert.ToInt32 rounds a fractional result and throws OverflowException if the result
        /// does not fit.
        /// </summary>
        public static int ToInt(this string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                value = value.Trim();
                int i;
                if (Int32.TryParse(value, out i))
                    return i;
                else
                {
                    if (value.IsANumber())
                        return Convert.ToInt32(value.GetNumberValue(LocaleService.GetCurrentCultureName()));
                }
            }
            return 0;
        }

        /// <summary>
        /// Only "true" or "false", in any case and with surrounding spaces, parse; "1", "yes" and
        /// every other text give false.
        /// </summary>
        public static bool ToBool(this string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                value = value.Trim();
                value = value.ToLower();
                bool i;
                if (Boolean.TryParse(value, out i))
                    return i;
            }
            return false;
        }

        public static long ToLong(this string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                value = value.Trim();
                long l;
                if (long.TryParse(value, out l))
                    return l;
                else
                {
                    if (value.IsANumber())
                        return Convert.ToInt64(value.GetNumberValue(LocaleService.GetCurrentCultureName()));
                }
            }
            return 0;
        }

        public static double ToDouble(this string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                value = value.Trim();
                double d;
                if (Double.TryParse(value, out d))
                    return d;
                else
                {
                    if (value.IsANumber())
                        return Convert.ToDouble(value.GetNumberValue(LocaleService.GetCurrentCultureName()));
                }
            }
            return 0.0;
        }
        /// <summary>
        /// Null gives 0.0; any other value is turned into its string form and parsed back.
        /// </summary>
        public static double ToDouble(this double? value)
        {
            if (value != null)
                return Convert.ToDouble(value.ToString());
            return 0.0;
        }

        /// <summary>
        /// Empty or unparseable text gives 0.0, so the result is never null.
        /// </summary>
        public static double? ToNullableDouble(this string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                value = value.Trim();
                double d;
                if (Double.TryParse(value, out d))
                    return d;
                else
                {
                    if (value.IsANumber())
                        return Convert.ToDouble(value.GetNumberValue(LocaleService.GetCurrentCultureName()));
                }
            }
            return 0.0;
        }

        public static decimal ToDecimal(this string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                value = value.Trim();
                decimal d;
                if (Decimal.TryParse(value, out d))
                    return d;
                else
                {
                    if (value.IsANumber())
                        return value.GetNumberValue(LocaleService.GetCurrentCultureName());
                }
            }
            return Decimal.Zero;
        }

        public static float ToFloat(this string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                value = value.Trim();
                float f;
                if (float.TryParse(value, out f))
                    return f;
                else
                {
                    if (value.IsANumber())
                        return Convert.ToSingle(value.GetNumberValue(LocaleService.GetCurrentCultureName()));
                }
            }
            return 0.0F;
        }

        /// <summary>
        /// Fallback for ToDateValue, converted by QuickAccess.ToDate on each call.
        /// </summary>
        private static String DefaultDate
        {
            get;
            set;
        } = "1/1/1900";

        /// <summary>
        /// A parsed value keeps only its date part, with the time set to midnight.
        /// </summary>
        public static DateTime ToDateValue(this string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                value = value.Trim();
                DateTime date;
                if (DateTime.TryParse(value, out date))
                    return date.Date;
            }

            return QuickAccess.ToDate(DefaultDate);
        }

        /// <summary>
        /// Unlike ToDateValue, this keeps the time and falls back to the current local time.
        /// </summary>
        public static DateTime ToDateTime(this string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                value = value.Trim();
                DateTime date;
                if (DateTime.TryParse(value, out date))
                    return date;
            }

            return DateTime.Now;
        }

        /// <summary>
        /// Example: "8:30" gives 8 hours 30 minutes; a failed parse gives the current local time of
        /// day.
        /// </summary>
        public static TimeSpan ToTime(this string value)
        {
            if (!String.IsNullOrEmpty(value))
            {
                value = value.Trim();
                TimeSpan time;
                if (TimeSpan.TryParse(value, out time))
                    return time;
            }

            return DateTime.Now.TimeOfDay;
        }

        /// <summary>
        /// Appends an underscore, so "name" becomes "name_"; null or empty input gives an empty
        /// string.
        /// </summary>
        public static string ToDeclareString(this string value)
        {
            if(!String.IsNullOrEmpty(value))
            {
                return value + "_";
            }

            return string.Empty;
        }
    }
}
