using System.Linq;

namespace Telbera.Common.Extensions
{
    /// <summary>
    /// String helpers shared by the apps.
    /// </summary>
    public static class StringExtensions
    {
        private const string FilePrefix = "file://";

        /// <summary>
        /// Trims the text; null stays null.
        /// </summary>
        public static string SafeTrim(this string value)
        {
            return value?.Trim();
        }

        /// <summary>
        /// Trims the text; null gives an empty string.
        /// </summary>
        public static string SafeTrimAll(this string value)
        {
            return value?.Trim() ?? string.Empty;
        }

        /// <summary>
        /// True when the text holds more than white space.
        /// </summary>
        public static bool IsPresent(this string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        /// <summary>
        /// The path without a leading "file://"; other text stays as it is.
        /// </summary>
        public static string RemoveFilePrefix(this string path)
        {
            return path != null && path.StartsWith(FilePrefix) ? path.Substring(FilePrefix.Length) : path;
        }

        /// <summary>
        /// A system id as typed, without any white space; null gives an empty id.
        /// </summary>
        public static string ToValidSystemId(this string value)
        {
            return value == null ? string.Empty : new string(value.Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        /// <summary>
        /// Keeps the digits of a phone number and a leading plus; null stays null.
        /// </summary>
        public static string NormalizePhoneNumber(this string value)
        {
            if (value == null)
            {
                return null;
            }

            string trimmed = value.Trim();
            string digits = new string(trimmed.Where(char.IsDigit).ToArray());
            return trimmed.StartsWith("+") ? "+" + digits : digits;
        }
    }
}
