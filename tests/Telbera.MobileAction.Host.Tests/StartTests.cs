using System.Collections.Generic;
using System.IO;
using Telbera.Common.Code;
using Telbera.MobileAction.Views;
using Xunit;

namespace Telbera.MobileAction.Host.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheAppStartsOnTheSplashPage()
        {
            var loop = new MainLoop();
            var app = Program.Start(loop, Directory.CreateTempSubdirectory().FullName, string.Empty, string.Empty, string.Empty);
            var device = new ConsoleDevice(app);

            loop.Run(() =>
            {
                device.OnIdle();
                return false;
            });

            Assert.IsType<Splash>(device.CurrentPage);
        }

        [Fact]
        public void TheSavedThemeBecomesTheAppResources()
        {
            var data = Directory.CreateTempSubdirectory().FullName;
            new SettingsService(Path.Combine(data, "settings.json")).SaveSettings(new Dictionary<string, string>
            {
                ["ThemeName"] = "Sample",
                ["ThemeXmlDefinition"] = "<Sample><ButtonBackgroundColor>#2E75B6</ButtonBackgroundColor><LabelTextColor>Bad</LabelTextColor></Sample>"
            });

            var app = Program.Start(new MainLoop(), data, string.Empty, string.Empty, string.Empty);

            Assert.Equal(Xamarin.Forms.Color.FromHex("#2E75B6"), app.Resources["ButtonBackgroundColor"]);
            Assert.Equal(Xamarin.Forms.Color.Default, app.Resources["LabelTextColor"]);
            Assert.Equal(BaseApplication.Instance.DisabledButtonBackgroundColor, app.Resources["DisabledButtonBackgroundColor"]);
        }
    }
}
