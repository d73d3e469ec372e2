/*
 * Starts the app in-process with Program.Start on a MainLoop, with a ConsoleDevice attached, and
 * checks which page is shown. It covers the first page on a plain start, the single hand-off after
 * a start from a push notification, and the theme loaded from saved settings. The loop runs its
 * idle callback until it returns false, and each test gets a new temporary data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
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
            // The last three arguments are empty here; the second test passes a page name, an app
            // name and a JSON payload in their place.
            var app = Program.Start(loop, Directory.CreateTempSubdirectory().FullName, string.Empty, string.Empty, string.Empty);
            var device = new ConsoleDevice(app);

            // Returning false stops the loop after one idle pass, which is enough for the first
            // page to appear.
            loop.Run(() =>
            {
                device.OnIdle();
                return false;
            });

            Assert.IsType<Splash>(device.CurrentPage);
        }

        [Fact]
        public void APushNotificationStartHandsOffToOneLoginPage()
        {
            var data = Directory.CreateTempSubdirectory().FullName;
            // A cloud that does not answer.
            File.WriteAllText(Path.Combine(data, "settings.json"), "{\"CloudUrl\":\"http://127.0.0.1:9\"}");
            var loop = new MainLoop();
            // The payload's tag joins a device id and a user name with #, and its notification
            // asks to open ContactList.
            var app = Program.Start(loop, data, "ContactList", "Contacts", "{\"Tags\":[\"device-1#anna\"],\"Notification\":[{\"PageName\":\"ContactList\",\"OpenPage\":true}]}");
            var device = new ConsoleDevice(app);
            var mainPages = 0;
            // Counts every change of MainPage, so a second hand-off would show up as 2.
            app.PropertyChanged += (sender, args) => mainPages += args.PropertyName == nameof(app.MainPage) ? 1 : 0;

            // The splash page fades in for three seconds before it hands off.
            var end = DateTime.UtcNow.AddSeconds(5);
            // An empty action posted every 50 ms keeps the loop turning, so the idle callback runs
            // until the five seconds are up.
            using (new Timer(_ => loop.BeginInvoke(() => { }), null, 50, 50))
                loop.Run(() =>
                {
                    device.OnIdle();
                    return DateTime.UtcNow < end;
                });

            // The test expects exactly one change of MainPage, ending on the login page.
            Assert.Equal(1, mainPages);
            Assert.IsType<LoginPage>(device.CurrentPage);
        }

        [Fact]
        public void TheSavedThemeBecomesTheAppResources()
        {
            var data = Directory.CreateTempSubdirectory().FullName;
            // Saved before Start so the theme is there when the app starts.
            new SettingsService(Path.Combine(data, "settings.json")).SaveSettings(new Dictionary<string, string>
            {
                ["ThemeName"] = "Sample",
                ["ThemeXmlDefinition"] = "<Sample><ButtonBackgroundColor>#2E75B6</ButtonBackgroundColor><LabelTextColor>Bad</LabelTextColor></Sample>"
            });

            var app = Program.Start(new MainLoop(), data, string.Empty, string.Empty, string.Empty);

            Assert.Equal(Xamarin.Forms.Color.FromHex("#2E75B6"), app.Resources["ButtonBackgroundColor"]);
            // A colour that cannot be parsed is expected to end up as Color.Default, without
            // stopping the start.
            Assert.Equal(Xamarin.Forms.Color.Default, app.Resources["LabelTextColor"]);
            // A key the theme lacks is expected to keep BaseApplication.Instance's value.
            Assert.Equal(BaseApplication.Instance.DisabledButtonBackgroundColor, app.Resources["DisabledButtonBackgroundColor"]);
        }
    }
}
