namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// Data that an app link hands to the app ("app=NAME&amp;page=NAME&amp;FIELD=VALUE..."): the main page
    /// opens that app's page once signed in, and then clears it.
    /// </summary>
    public class Globals
    {
        private static readonly Globals instance = new Globals();
        private string data = string.Empty;

        public static Globals getInstance()
        {
            return instance;
        }

        public string getData()
        {
            return data;
        }

        public void setData(string value)
        {
            data = value;
        }
    }
}
