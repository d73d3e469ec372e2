using System.Linq;

namespace Telbera.Common.Extensions
{
    /// <summary>
    /// String helpers shared by the apps.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Trims the text; null stays null.
        /// </summary>
        public static string SafeTrim(this string value)
        {
            return value?.Trim();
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
