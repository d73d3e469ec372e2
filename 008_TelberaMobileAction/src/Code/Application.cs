using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Common.Code;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Properties;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// The app's state while it runs: the signed-in environment, its configuration and theme.
    /// </summary>
    public class Application : BaseApplication
    {
        private static Application _instance;

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static new Application Instance => _instance ?? (_instance = new Application());

        /// <summary>
        /// The cloud, system and user signed in to, with the app versions held locally.
        /// </summary>
        public AppInfo AppInfo { get; set; }

        /// <summary>
        /// The local record of the signed-in environment.
        /// </summary>
        public EnvironmentModel UserEnvironment { get; set; }

        /// <summary>
        /// The configuration of the app, such as the selected theme.
        /// </summary>
        public AppConf Configuration { get; set; } = new AppConf();

        /// <summary>
        /// The theme XML of the environment; empty for the default theme.
        /// </summary>
        public string CustomXMLDefinition { get; set; }

        /// <summary>
        /// True while the app runs on its demo content.
        /// </summary>
        public bool IsDemo { get; set; }

        /// <summary>
        /// The theme values in use.
        /// </summary>
        public Models.Themes CurrentReources { get; set; }

        /// <summary>
        /// The environment's main title, or the app's name before one is known.
        /// </summary>
        public string Title => !string.IsNullOrEmpty(UserEnvironment?.MainTitle) ? UserEnvironment.MainTitle : Resources.MobileAction;

        /// <summary>
        /// The main page after sign-in, where errors are shown.
        /// </summary>
        public Xamarin.Forms.Page Page { get; set; }

        /// <summary>
        /// The page the app shows now.
        /// </summary>
        public Xamarin.Forms.Page MainPage => Xamarin.Forms.Application.Current?.MainPage;

        /// <summary>
        /// The id this device was given at its first sign-in.
        /// </summary>
        public string DeviceId => SettingsService.LoadSettings("DeviceId");

        /// <summary>
        /// Takes the configuration saved with the credentials (JSON); an empty one gives the default.
        /// </summary>
        public void LoadConfiguration(string configuration)
        {
            Configuration = AppConf.Parse(configuration) ?? new AppConf();
        }

        /// <summary>
        /// Lets the splash page show the image of the theme now in use.
        /// </summary>
        public void LoadLoginImage()
        {
            (MainPage as Views.Splash)?.LoadLoginImage();
        }
    }
}
