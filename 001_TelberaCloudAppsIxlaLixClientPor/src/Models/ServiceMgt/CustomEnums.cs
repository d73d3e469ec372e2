/*
 * Enum helpers over a type parameter T. They list member names, check a name, and parse strings
 * through two methods that fall back to a default instead of throwing on bad input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public static class CustomEnums
	{
		public static bool IsValidEnumValue<T>(string enumValue)
		{
			return Enum.IsDefined(typeof(T), enumValue);
		}
		public static List<string> GetEnumAsList<T>()
		{
			return Enum.GetValues(typeof(T)).Cast<T>().Select((x) => x.ToString()).ToList();
		}
		/// <summary>
		/// Throws ArgumentException when T is not an enum. Otherwise it parses case-insensitively
		/// and returns default(T), the zero value, when parsing fails or value is null.
		/// </summary>
		public static T ToEnumValue<T>(this string value)
			where T : struct, IComparable, IFormattable
		{
			if (!typeof(T).GetTypeInfo().IsEnum)
			{
				throw new ArgumentException("T must be an enumerated type.");
			}
			T res;
			Enum.TryParse(value, true, out res);
			return res;
		}
		/// <summary>
		/// Trims value and matches it case-sensitively against the listed names. With indexType, a
		/// numeric string first selects by position in that list, so 1 on {A, B, C} gives B. A
		/// negative or out-of-range index, an unmatched name, or null or empty input returns
		/// defaultEnum.
		/// </summary>
		public static T ToEnum<T>(this string value, T defaultEnum, bool indexType = false)
		{
			string defaultValue = defaultEnum.ToString();
			List<string> allValues = GetEnumAsList<T>();
			if (allValues.Count > 0)
			{
				if (string.IsNullOrEmpty(defaultValue))
				{
					defaultValue = allValues[0];
				}
				if (!string.IsNullOrEmpty(value))
				{
					value = value.Trim();
					if (indexType)
					{
						int indexValue = 0;
						if (int.TryParse(value, out indexValue) && indexValue >= 0 && allValues.Count > indexValue)
						{
							return (T)Enum.Parse(typeof(T), allValues[indexValue], true);
						}
						if (allValues.Contains(value))
						{
							return (T)Enum.Parse(typeof(T), value, true);
						}
					}
					else
					{
						if (allValues.Contains(value))
						{
							return (T)Enum.Parse(typeof(T), value, true);
						}
					}
				}
			}
			return (T)Enum.Parse(typeof(T), defaultValue, true);
		}
	}
}
