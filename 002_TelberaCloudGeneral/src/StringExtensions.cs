using System.Net;

namespace Telbera.Cloud.General
{
    /// <summary>
    /// Null-safe string helpers.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Trims the ends; null stays null.
        /// </summary>
        public static string SafeTrim(this string value)
        {
            return value?.Trim();
        }

        /// <summary>
        /// Trims the ends; null gives an empty string.
        /// </summary>
        public static string SafeTrimAll(this string value)
        {
            return value?.Trim() ?? string.Empty;
        }

        /// <summary>
        /// "true" (any case) or "1" give true; anything else gives false.
        /// </summary>
        public static bool ToBool(this string value)
        {
            value = value.SafeTrimAll();
            return value == "1" || bool.TryParse(value, out var result) && result;
        }

        public static bool ToBool(this bool? value)
        {
            return value ?? false;
        }

        /// <summary>
        /// The text inside an element such as "&lt;tag&gt;text&lt;/tag&gt;", without its outer tags and
        /// with HTML entities decoded.
        /// </summary>
        public static string ToHtmlTagValue(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            var start = value.StartsWith("<") ? value.IndexOf('>') + 1 : 0;
            var end = value.EndsWith(">") ? value.LastIndexOf("</") : value.Length;
            return WebUtility.HtmlDecode(end > start ? value.Substring(start, end - start) : string.Empty).Trim();
        }
    }
}
