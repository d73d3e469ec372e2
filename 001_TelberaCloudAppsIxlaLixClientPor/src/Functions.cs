using System.Linq;
using System.Reflection;
using System.Text;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    /// <summary>
    /// Static methods (extensions) on common system classes
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Serialize a request by reflecting field attributes into a querystring
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static string ToQueryString(this object request)
        {
            // Uses every readable property, including non-public and inherited ones, under its C#
            // name; the Field attribute is not consulted. Null values are left out.
            var query = request
                .GetType().GetRuntimeProperties()
                .Where(x => x.CanRead)
                .Where(x => x.GetValue(request, null) != null)
                .ToDictionary(x => x.Name, x => x.GetValue(request, null));

            // Keys and values are percent-encoded. For example A="x y" and B=2 give "A=x%20y&B=2".
            // An object with no non-null properties gives an empty string.
            return string.Join("&", query.Select(i => System.Uri.EscapeDataString(i.Key) + "=" + System.Uri.EscapeDataString(i.Value.ToString())));
        }

        /// <summary>
        /// Deserialize string from ISO-8859-1 to UTF8
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string IsoToUtf8(this string value)
        {
            // Reinterprets Latin-1 characters as UTF-8 bytes to repair text that was decoded with
            // the wrong charset, for example "Ã©" becomes "é". Characters above U+00FF cannot map
            // back to one byte.
            if (Encoding.GetEncoding("ISO-8859-1") is Encoding iso)
            {
                var isoBytes = iso.GetBytes(value);
                return Encoding.UTF8.GetString(isoBytes, 0, isoBytes.Length);
            }
            // Only reached if GetEncoding returns null; an unsupported encoding name throws
            // instead.
            return null;
        }
    }
}
