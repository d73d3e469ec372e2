/*
 * Pairs a field name with its value, both held as strings.
 */
namespace Telbera.Cloud.General.Elements
{
    public class DbElement
    {
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
    }
}
