namespace Telbera.Cloud.General.Collection
{
    /// <summary>
    /// A client (company) and its display settings.
    /// </summary>
    public class ClientItem
    {
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        /// <summary>
        /// IfsVersion here is cased differently from IFSVersion in EnvironmentConfigs, though
        /// several other settings share their names.
        /// </summary>
        public string IfsVersion { get; set; }
        public string MainTitle { get; set; }
        public bool HideSettings { get; set; }
        public bool HideSSO { get; set; }
        public string AppOwner { get; set; }
        public int MenuFontSize { get; set; }
    }
}
