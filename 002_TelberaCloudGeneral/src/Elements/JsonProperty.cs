/*
 * Pairs a string value with the type name of T, with "System." removed, so int gives "Int32".
 */
using System;

namespace Telbera.Cloud.General.Elements
{
    public class JsonProperty<T>
    {
        public string PropertyValue { get; set; }
        public string PropertyType { get; set; } = typeof(T).ToString().Replace("System.", "");
    }
}
