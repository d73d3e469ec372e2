using Newtonsoft.Json;

namespace Telbera.Common.Extensions
{
    /// <summary>
    /// JSON helpers shared by the apps' models.
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Serializes the object to JSON with Newtonsoft's default settings.
        /// </summary>
        public static string ToJsonString(this object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        /// <summary>
        /// Reads JSON into a T; null or blank text gives default(T), malformed text throws
        /// Newtonsoft's JsonException.
        /// </summary>
        public static T ToObject<T>(this string json)
        {
            if (string.IsNullOrWhiteSpace(json))
            {
                return default(T);
            }

            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
