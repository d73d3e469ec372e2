/*
 * Runs the app the way a user does, through a console device that renders the current screen as
 * text lines, against a cloud server on loopback over a copy of the sample data. xUnit builds a
 * new instance for each test, so each test gets its own data folders and its own server. Start
 * resets the static login and notification state and starts the app on the shared MainLoop. Do
 * waits until some text appears, then sends a command that addresses the number in front of that
 * text's line. RunUntil pumps the main loop so that the app's queued work runs between the steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using Telbera.Common.Code;
using Telbera.MobileAction.Controls;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Host;
using Telbera.MobileAction.Views;
using Xamarin.Forms;
using Xunit;
using Resources = Telbera.MobileAction.Properties.Resources;

namespace Telbera.MobileAction.Tests
{
    /// <summary>
    /// The screens as a user runs them: the host stand-in and its console device, with the cloud stand-in on loopback over a
    /// copy of its sample data (system SAMPLE, user anna).
    /// </summary>
    public sealed class ScreensTests : IAsyncLifetime
    {
        /// <summary>
        /// _data is the app's data folder and _cloudData is the server's; both are new temporary
        /// folders for each test.
        /// </summary>
        private readonly string _data = Directory.CreateTempSubdirectory().FullName;
        private readonly string _cloudData = Directory.CreateTempSubdirectory().FullName;
        private WebApplication _server;
        /// <summary>
        /// One loop serves every Start in a test, so a restarted app runs on the same main thread
        /// as the one before it.
        /// </summary>
        private readonly MainLoop _loop = new MainLoop();
        private ConsoleDevice _device;

        public async Task InitializeAsync()
        {
            var sample = Path.Combine(AppContext.BaseDirectory, "SampleData");
            foreach (var file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories).Where(i => !i.EndsWith(".db")))
            {
                var target = Path.Combine(_cloudData, Path.GetRelativePath(sample, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            _server = CloudServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--data", _cloudData, "--Logging:LogLevel:Default", "Warning" });
            await _server.StartAsync();
            // The app's settings start with only CloudUrl, so the app talks to this test's server;
            // the doubled braces give literal braces in the interpolated string.
            File.WriteAllText(Path.Combine(_data, "settings.json"), $"{{\"CloudUrl\":\"{_server.Urls.First()}\"}}");
        }

        public Task DisposeAsync() => _server.StopAsync();

        /// <summary>
        /// Rendered on every read, so each use sees the screen as it is at that moment.
        /// </summary>
        private string Screen => _device.Render();

        /// <summary>
        /// The cast throws if the main page is not a NavigationPage.
        /// </summary>
        private NavigationPage Navigation => (NavigationPage)Xamarin.Forms.Application.Current.MainPage;

        /// <summary>
        /// Starts the app as a new process of the host does: nobody is signed in yet.
        /// </summary>
        private void Start(string page = "", string app = "", string notification = "")
        {
            // These statics outlive an app instance, so each restart clears them and begins with
            // nobody signed in and no notification pending.
            Code.Config.loginStatus = false;
            PushNotificationActionService.PushNotificationStatus = false;
            PushNotificationActionService.NotificationUser = string.Empty;
            SynchronizationContext.SetSynchronizationContext(null);
            // The page, app and notification arguments are empty for a normal start; the
            // push-notification tests fill them in.
            _device = new ConsoleDevice(Program.Start(_loop, _data, page, app, notification));
        }

        /// <summary>
        /// Runs the main thread until the condition holds or the time is up.
        /// </summary>
        private bool RunUntil(Func<bool> condition, int seconds = 30)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            var context = SynchronizationContext.Current;
            // The timer posts an empty callback every 50 ms, which wakes the loop so the condition
            // and the deadline are checked even when nothing else is queued. The timer is disposed
            // once Run returns.
            using (new Timer(_ => _loop.BeginInvoke(() => { }), null, 50, 50))
            {
                // Run continues while the delegate returns true; each pass first lets the device
                // do its idle work, then stops when the condition holds or the deadline has
                // passed.
                _loop.Run(() =>
                {
                    _device.OnIdle();
                    return !condition() && DateTime.UtcNow < end;
                });
            }
            // The loop may change the current synchronization context, so the one in place on
            // entry is put back.
            SynchronizationContext.SetSynchronizationContext(context);
            // The condition is checked once more, so a timeout gives false and a late success
            // still counts.
            return condition();
        }

        /// <summary>
        /// Carries out "verb N value" on the first element whose line on the screen holds the text.
        /// </summary>
        private void Do(string verb, string text, string value = "")
        {
            // If the text does not show up within 30 seconds, the test fails and the message
            // includes the whole screen.
            Assert.True(RunUntil(() => Screen.Contains(text)), $"'{text}' not on the screen:\n{Screen}");
            // The first line that holds the text is used. The element number is whatever comes
            // before that line's first '.'; for example, "4. button  Log in" gives "tap 4".
            var line = Screen.Split('\n').First(i => i.Contains(text));
            // The host reads commands on another thread and runs them on the main thread.
            _loop.BeginInvoke(() => _device.Execute($"{verb} {line.Split('.')[0].Trim()} {value}".Trim()));
            // Because the condition already holds, the run ends at its first check; it gives the
            // loop a pass so that the posted command can run.
            RunUntil(() => true);
        }

        /// <summary>
        /// Both must hold: the page type alone could match before the menu that holds Log out has
        /// been rendered.
        /// </summary>
        private bool OnMainPage() => Navigation.CurrentPage is MasterDetailMainPage && Screen.Contains("tap     Log out");

        private void SignIn(string password = "anna123")
        {
            // Patterns such as "] System ID" pick out entry lines by their label.
            Do("type", "] System ID", "SAMPLE");
            Do("type", "] Username", "anna");
            Do("type", "] Password", password);
            Do("tap", "button  Log in");
        }

        [Fact]
        public void SignInOpensTheEnvironmentsAppsInItsTheme()
        {
            Start();
            // Every menu the page builds names its apps, the first one too.
            var menu = new List<string>();
            // Records the text of every menu item added to the app's tree, including menus that
            // are replaced later.
            Xamarin.Forms.Application.Current.DescendantAdded += (sender, args) =>
            {
                if (args.Element is MenuListItem item)
                    menu.Add(item.Text);
            };
            Do("type", "] System ID", "SAMPLE");
            Do("type", "] Username", "anna");
            // With the password still empty, the Log in button is rendered as disabled.
            Assert.Contains("button  Log in (disabled)", Screen);

            Do("type", "] Password", "anna123");
            Do("tap", "button  Log in");

            Assert.True(RunUntil(OnMainPage), Screen);
            Assert.Contains("tap     Visits", Screen);
            Assert.Contains("tap     Contacts", Screen);
            // The header colour must come from the environment's theme resource once the main page
            // shows.
            Assert.Equal(Color.FromHex("#1F4E79"), Xamarin.Forms.Application.Current.Resources["HeaderBackgroundColor"]);
            Assert.DoesNotContain(string.Empty, menu);
        }

        [Fact]
        public void SignInRegistersTheDeviceWithItsUserTag()
        {
            Start();
            SignIn();

            // The server writes one installation file per device id under installations.
            var device = Plugin.DeviceInfo.CrossDeviceInfo.Current.Id;
            var installation = Path.Combine(_cloudData, "installations", device + ".json");
            Assert.True(RunUntil(() => File.Exists(installation)), Screen);
            var stored = JObject.Parse(File.ReadAllText(installation));
            // The first tag must be the device id followed by "#anna".
            Assert.Equal(device + "#anna", (string)stored["Tags"][0]);
            Assert.False(string.IsNullOrEmpty((string)stored["PushChannel"]));
        }

        [Fact]
        public void AnAdfsSignInReachesTheMenuAndACancelStaysOnTheLoginPage()
        {
            Start();
            // As a user reads the page before typing, the start's own check of the empty system is answered first:
            // the app keeps the answer that comes last.
            Assert.True(RunUntil(() => Screen.Contains("] System ID")), Screen);
            // The condition never holds, so this simply runs the loop for the full two seconds;
            // the result is ignored.
            RunUntil(() => false, 2);
            Do("type", "] System ID", "ADFS");
            // An AD FS system's login page asks for no user name and password.
            Assert.True(RunUntil(() => !Screen.Contains("] Username") && !Screen.Contains("Log in (disabled)")), Screen);
            Do("tap", "button  Log in");
            Do("tap", "button  Cancel");
            // After Cancel, the login page must be the current page again and its Log in button
            // must be back.
            Assert.True(RunUntil(() => Screen.Contains("button  Log in") && Navigation.CurrentPage is LoginPage), Screen);

            Do("tap", "button  Log in");
            // This field belongs to the page that Log in opened, not to the login page.
            Do("type", "] User name", "anna");
            Do("tap", "button  Sign in");

            Assert.True(RunUntil(OnMainPage), Screen);
            Assert.Contains("tap     Notices", Screen);
        }

        [Fact]
        public void AWrongPasswordShowsTheCloudsMessage()
        {
            Start();
            SignIn("wrong");

            // The expected message text comes from the app's resources.
            Assert.True(RunUntil(() => Screen.Contains(Resources.InvalidUserCredentials)), Screen);
            Do("tap", "button  OK");
            Assert.IsType<LoginPage>(Navigation.CurrentPage);
        }

        [Fact]
        public void RememberMeSignsInAtTheNextStart()
        {
            Start();
            SignIn();
            Assert.True(RunUntil(OnMainPage), Screen);

            // Only the password is typed on the second start; the system ID and the user name are
            // expected to come from the first sign-in. The switch that reads off is tapped before
            // Log in.
            Start();
            Do("type", "] Password", "anna123");
            Do("tap", "switch  off");
            Do("tap", "button  Log in");
            Assert.True(RunUntil(OnMainPage), Screen);

            // The third start gets no input at all and must reach the main page by itself.
            Start();
            Assert.True(RunUntil(OnMainPage), Screen);
        }

        [Fact]
        public async Task TheCloudCheckShowsWhetherTheCloudAnswers()
        {
            Start();
            // Matches the first line that holds "tap     ", whatever that element is.
            Do("tap", "tap     ");
            var login = (LoginPage)Navigation.CurrentPage;
            // The login page has asked the cloud for the system's sign-in kind once it shows the password field.
            Assert.True(RunUntil(() => login.LoginViewModel.IsCloudConnected == true && Screen.Contains("] Password")));

            // With the server stopped, the next check must report IsCloudConnected as false rather
            // than true or null.
            await _server.StopAsync();
            Do("tap", "tap     ");
            Assert.True(RunUntil(() => login.LoginViewModel.IsCloudConnected == false));
        }

        [Fact]
        public void SettingsSaveTheFormatsAndClearTheCredentials()
        {
            Start();
            SignIn();
            Do("tap", "tap     Settings");
            // Analytics run until the user turns them off.
            Assert.Contains("switch  on", Screen.Split('\n').SkipWhile(i => !i.EndsWith("Analytics Status")).Skip(1).First());
            // Pick values are option indexes; the assertions below fix which culture names these
            // indexes must store.
            Do("pick", "Choose date format", "4");
            Do("pick", "Choose currency format", "3");
            Assert.Equal("sv-SE", SettingsService.LoadSettings("CurrentDateFormat"));
            Assert.Equal("nb-NO", SettingsService.LoadSettings("CurrentCurrencyFormat"));

            Do("tap", "button  Clear credentials");
            Do("tap", "button  OK");

            Assert.True(RunUntil(() => Navigation.CurrentPage is LoginPage), Screen);
            // Clearing the credentials stores an empty password and RememberMe as the text
            // "False", and the app returns to the login page.
            Assert.Equal(string.Empty, SettingsService.LoadSettings("Password"));
            Assert.Equal(bool.FalseString, SettingsService.LoadSettings("RememberMe"));
        }

        [Fact]
        public void AppNamesFollowTheLanguageChosenInSettings()
        {
            Start();
            SignIn();
            Do("tap", "tap     Settings");
            Do("pick", "Choose language", "3");
            // Back goes out of Settings, and the next tap opens the first tap entry, so the menu
            // is rebuilt in the chosen language.
            _loop.BeginInvoke(() => _device.Execute("back"));
            Do("tap", "tap     ");

            Assert.True(RunUntil(() => Screen.Contains("tap     Besök")), Screen);
        }

        [Fact]
        public void ClearingTheCacheDropsTheAppsAndLogsOut()
        {
            Start();
            SignIn();
            Do("tap", "tap     Settings");
            Do("tap", "button  Clear configuration");
            Do("tap", "button  OK");

            Assert.True(RunUntil(() => Navigation.CurrentPage is LoginPage), Screen);
            // After the configuration is cleared, no environment is left in the local store.
            Assert.Null(DataModels.LocalConfigs.LocalLogic.GetEnvironment());
        }

        [Fact]
        public void AboutShowsTheUserDocumentsAndTheUplinkInfo()
        {
            Start();
            SignIn();
            Do("tap", "tap     About");
            Do("tap", "label   Environment");

            // The environment details list the store kind and the database file name as label
            // values.
            Assert.True(RunUntil(() => Screen.Contains(": SQLite")), Screen);
            Assert.Contains(Screen.Split('\n'), i => i.EndsWith("label   Cloud"));
            Assert.Contains("tap     User guide", Screen);
            Assert.Contains(": data.db", Screen);
        }

        [Fact]
        public void LogoutReturnsToTheLoginPage()
        {
            Start();
            SignIn();
            Do("tap", "tap     Log out");

            Assert.True(RunUntil(() => Navigation.CurrentPage is LoginPage), Screen);
            Assert.False(Code.Config.loginStatus);
        }

        [Fact]
        public void APushNotificationStartOpensItsPageWithItsRecord()
        {
            Start();
            SignIn();
            // The contact saved here gives Contacts a local record that the notification page must
            // not show.
            Do("tap", "tap     Contacts");
            Do("tap", "button  Add contact");
            Do("type", "] Name", "Anna Berg");
            Do("type", "] Phone", "+46 70 111 22 33");
            Do("tap", "button  Save");
            Assert.True(RunUntil(() => Screen.Contains("label   Anna Berg")), Screen);

            // The tag in the payload must match this device and user, and the NAME parameter must
            // limit the opened page to the matching record.
            Start("ContactList", "Contacts", "{\"Tags\":[\"device-1#anna\"],\"Notification\":[{\"PageName\":\"ContactList\",\"OpenPage\":true,\"PageParameters\":[{\"NAME\":\"Service desk\"}]}]}");
            SignIn();

            Assert.True(RunUntil(() => Screen.Contains("label   +46 8 123 456")), Screen);
            Assert.Contains("label   Service desk", Screen);
            // Only the record named in the parameters is shown, so the phone number of the contact
            // saved above must be absent.
            Assert.DoesNotContain("+46 70 111 22 33", Screen);
        }

        [Fact]
        public void APushNotificationStartOfARememberedUserOpensItsPageOfATranslatedApp()
        {
            Start();
            SignIn();
            Assert.True(RunUntil(OnMainPage), Screen);
            // This sign-in with the switch turned on is what makes the user remembered for the
            // start at the end of the test.
            Start();
            Do("type", "] Password", "anna123");
            Do("tap", "switch  off");
            Do("tap", "button  Log in");
            Do("tap", "tap     Visits");
            Do("type", "] Customer name", "Harbour Cafe");
            Do("tap", "button  Save");
            Assert.True(RunUntil(() => Screen.Contains("Visit saved")), Screen);

            // A notification names the app as it is stored: Visits by its translation key.
            const string visits = "[6f1c2a10-0000-4000-8000-000000000001]";
            // No SignIn follows this start: the remembered user must be signed in automatically
            // and sent to VisitList.
            Start("VisitList", visits, "{\"AppName\":\"" + visits + "\",\"Tags\":[\"device-1#anna\"],\"Notification\":[{\"PageName\":\"VisitList\",\"OpenPage\":true,\"PageParameters\":[]}]}");

            Assert.True(RunUntil(() => Screen.Contains("label   Harbour Cafe")), Screen);
        }

        [Fact]
        public void ASearchBoxOpensItsSearchPageEachTime()
        {
            Start();
            SignIn();
            Do("tap", "tap     Visits");
            Do("tap", "] Find a contact");
            Assert.True(RunUntil(() => _device.CurrentPage is SearchPage), Screen);
            // The second tap checks that the search box opens its page again after a return.
            _loop.BeginInvoke(() => _device.Execute("back"));

            Do("tap", "] Find a contact");
            Assert.True(RunUntil(() => _device.CurrentPage is SearchPage), Screen);
        }

        [Fact]
        public void ASignatureFromTheDataFolderGoesIntoTheSignOffReport()
        {
            // The bytes are written unchanged as the signature file in the app's data folder.
            File.WriteAllBytes(Path.Combine(_data, "signature.png"), new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D });
            Start();
            SignIn();
            // A report left over from before is deleted, so the file found later can only have
            // been written by this run.
            var report = Path.Combine(Code.FileService.ToAbsolutePath("files/Temp"), "completed.pdf");
            if (File.Exists(report))
                File.Delete(report);
            Do("tap", "tap     Inspections");
            // The sign command takes a file name from the data folder as its value.
            Do("sign", "signature (blank)", "signature.png");
            Do("tap", "button  Sign-off report");

            Assert.True(RunUntil(() => File.Exists(report)), Screen);
            Assert.Contains("Signature: iVBORw0=", File.ReadAllText(report));
        }
    }
}
