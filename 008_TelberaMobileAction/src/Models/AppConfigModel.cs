/*
 * Exposes one shared AppConfigModel, created by the static constructor before Instance is first
 * read.
 */
namespace Telbera.MobileAction.Models
{
    public class AppConfigModel
    {
        #region Static Instance
        public static AppConfigModel Instance { get; private set; }
        static AppConfigModel()
        {
            Instance = new AppConfigModel();
        }
        #endregion
    }
}
