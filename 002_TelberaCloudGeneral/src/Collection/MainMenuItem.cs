namespace Telbera.Cloud.General.Collection
{
    /// <summary>
    /// One entry of a drop-down list: an id and the name shown.
    /// </summary>
    public class MainMenuItem
    {
        public string MenuItemId { get; set; }
        public string MenuItemName { get; set; }
    }
}
