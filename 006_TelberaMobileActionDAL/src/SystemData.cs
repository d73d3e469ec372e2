/*
 * A key-value pair: a string Id with its SystemValue text.
 */
namespace Telbera.MobileAction.DAL
{
    public partial class SystemData
    {
        public string Id { get; set; }
        public string SystemValue { get; set; }
    }
}
