using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbera.Cloud.General
{
    /// <summary>
    /// Conversions between enum values and their names.
    /// </summary>
    public static class CustomEnums
    {
        public static List<string> GetEnumAsList<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Select(x => x.ToString()).ToList();
        }

        /// <summary>
        /// Parses a member name, ignoring case and surrounding spaces; with indexType a number picks
        /// the member at that position. Anything else gives defaultEnum.
        /// </summary>
        public static T ToEnum<T>(this string value, T defaultEnum = default, bool indexType = false)
        {
            var names = GetEnumAsList<T>();
            value = value?.Trim();
            if (indexType && int.TryParse(value, out var index) && index >= 0 && index < names.Count)
            {
                value = names[index];
            }

            var name = names.FirstOrDefault(n => string.Equals(n, value, StringComparison.OrdinalIgnoreCase));
            return name != null ? (T)Enum.Parse(typeof(T), name) : defaultEnum;
        }
    }
}
