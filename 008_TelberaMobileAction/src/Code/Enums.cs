/*
 * Generic helpers that work on enum member names: they check a name, list all names, and turn a
 * string into an enum member with a fallback default. ToCustomEnum builds on GetEnumAsList, so
 * numeric positions count against that list's order.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Telbera.MobileAction.Code
{
    public static class Enums
    {
        public static bool IsValidEnumValue<T>(string enumValue)
        {
            // Only an exact, case-sensitive member name matches. T must be an enum type, or
            // Enum.IsDefined throws.
            return Enum.IsDefined(typeof(T), enumValue);
        }

        public static List<string> GetEnumAsList<T>()
        {
            return Enum.GetValues(typeof(T))
                 .Cast<T>()
                 .Select(x => x.ToString())
                 .ToList();
        }

        public static T ToCustomEnum<T>(this string value, T defaultEnum, bool indexType = false)
        {
            var result = defaultEnum.ToString();
            var list = GetEnumAsList<T>();
            if (list.Count > 0)
            {
                // If the default's name is empty, the first listed member is used instead.
                if (String.IsNullOrEmpty(result))
                    result = list[0];

                if (String.IsNullOrEmpty(value) == false)
                {
                    value = value.Trim();
                    if (indexType)
                    {
                        // A trimmed number picks a member by position. For an enum {A, B, C}, " 1
                        // " gives B, while "5" is out of range and falls through to the name
                        // check.
                        if (Int32.TryParse(value, out int index) && list.Count > index)
                            return (T)Enum.Parse(typeof(T), list[index], true);

                        if (list.Contains(value))
                            return (T)Enum.Parse(typeof(T), value, true);
                    }
                    else
                    {
                        // List.Contains is case-sensitive, so "b" misses B and the default comes
                        // back, even though Enum.Parse itself ignores case.
                        if (list.Contains(value))
                            return (T)Enum.Parse(typeof(T), value, true);
                    }
                }
            }

            return (T)Enum.Parse(typeof(T), result, true);
        }
    }
}
