namespace Telbera.Cloud.General.Elements.Cloud
{
    /// <summary>
    /// The environment's theme sent to the client. ThemeXMLDefinition is empty when the client's
    /// copy is current (NeedUpdate false).
    /// </summary>
    public class ThemeConfigs
    {
        public string SystemId { get; set; }
        public string ThemeName { get; set; }
        public string ThemeXMLDefinition { get; set; }
        public bool IsCustomTheme { get; set; }
        public bool IsSuccess { get; set; }
        public long ThemeVersionNumber { get; set; }
        public bool NeedUpdate { get; set; }
        public string Message { get; set; }
        public bool IsServiceModeOn { get; set; }
    }
}
