/*
 * Writes a SystemCertificate to JSON as a two-entry string map, SystemID and Certificate, with the
 * certificate bytes in Base64, and rebuilds it from the same map.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public sealed class ResourceConverterGen2 : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var cert = (SystemCertificate)value;

            // The "SystemID" key must match the one ReadJson looks up. Convert.ToBase64String
            // throws ArgumentNullException when the bytes or the value itself are null.
            Dictionary<string, string> s = new Dictionary<string, string>
            {
                { "SystemID", cert?.SystemId },
                { nameof(SystemCertificate.Certificate), Convert.ToBase64String(cert?.Certificate) }
            };

            serializer.Serialize(writer, s);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A missing key throws KeyNotFoundException and text that is not Base64 throws
            // FormatException. existingValue is ignored, and a new instance is always returned.
            var dic = serializer.Deserialize<Dictionary<string, string>>(reader);

            return new SystemCertificate()
            {
                SystemId = dic["SystemID"],
                Certificate = Convert.FromBase64String(dic[nameof(SystemCertificate.Certificate)])
            };
        }

        /// <summary>
        /// Matches the exact type only, so types derived from SystemCertificate are not handled.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return typeof(SystemCertificate) == objectType;
        }
    }
}
