/*
 * Pairs a display name with its value; GetSelectedValue finds items by name.
 */
namespace Telbera.Cloud.General
{
    public class SelectItem
    {
        public string ItemValue { get; set; }

        public string ItemName { get; set; }

    }
}
