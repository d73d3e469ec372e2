namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// A font the app can use: its id and its "file.ttf#family" name.
    /// </summary>
    public class WelralinFont
    {
        public int FontId { get; set; }
        public string FontName { get; set; }
    }
}
