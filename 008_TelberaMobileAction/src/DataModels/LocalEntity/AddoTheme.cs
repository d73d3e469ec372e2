/*
 * Local record for a theme definition held as XML text; AppsContext keys it on the string Id, not
 * ThemeId.
 */
namespace Telbera.MobileAction.DataModels.LocalEntity
{
    public class AddoTheme
    {
        public int ThemeId { get; set; }
        public string Id { get; set; }
        public string ThemeXMLDefinition { get; set; }
        public string ThemeName { get; set; }
        public bool IsCustomTheme { get; set;}
        public long ThemeVersionNumber { get; set; }
    }
}
