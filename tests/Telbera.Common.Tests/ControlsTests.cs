// TestPlatform (at the end) stands in for the platform that Xamarin.Forms' Forms.Init sets up on a device.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Telbera.Common.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Telbera.Common.Tests
{
    /// <summary>
    /// Runs the custom switch and radio buttons without a device, tapping them through their tap
    /// gesture commands.
    /// </summary>
    public class ControlsTests
    {
        public ControlsTests()
        {
            // xUnit makes a new instance for each test, so this runs once per test; Init sets the
            // platform up only the first time.
            TestPlatform.Init();
        }

        private static void Tap(View view)
        {
            // Runs the single tap recognizer's command as a tap would; Single fails the test if
            // the view has no such recognizer or several.
            view.GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command.Execute(null);
        }

        [Fact]
        public void SwitchButton_TapOnASide_SelectsItsValue()
        {
            var switchButton = new SwitchButton { YesValue = "Approved" };
            switchButton.InitializeSwitch();

            Tap(switchButton.FindByName<View>("YesPlaceholder"));
            Assert.Equal(SwitchValueType.Yes, switchButton.SwitchValue);
            // YesValue is the text shown once Yes is chosen.
            Assert.Equal("Approved", switchButton.SwitchText);

            Tap(switchButton.FindByName<View>("NoPlaceholder"));
            Assert.Equal(SwitchValueType.No, switchButton.SwitchValue);

            // With the neutral side hidden, a tap on it is expected to leave the value at No.
            switchButton.IsNeutralHidden = true;
            Tap(switchButton.FindByName<View>("NeutralPlaceholder"));
            Assert.Equal(SwitchValueType.No, switchButton.SwitchValue);
        }

        [Fact]
        public void RadioButton_Tap_ChecksItAndClearsItsGroup()
        {
            var first = new Telbera.Common.Controls.RadioButton { GroupName = "g", Value = "A", IsChecked = true };
            var second = new Telbera.Common.Controls.RadioButton { GroupName = "g", Value = "B" };
            // A checked button in another group, which is expected to stay checked.
            var other = new Telbera.Common.Controls.RadioButton { GroupName = "h", Value = "C", IsChecked = true };
            var panel = new StackLayout { Children = { first, second, other } };

            // Tapping B should uncheck A in group g but leave C in group h alone, so the checked
            // values are B and C.
            Tap(second);

            Assert.Equal(new[] { "B", "C" }, panel.Children.OfType<Telbera.Common.Controls.RadioButton>().Where(r => r.IsChecked).Select(r => r.Value));
        }
    }

    /// <summary>
    /// Stands in for the platform that Xamarin.Forms' Forms.Init sets up on a device.
    /// </summary>
    internal class TestPlatform : IPlatformServices, ISystemResourcesProvider
    {
        /// <summary>
        /// Guards Init, because Device.PlatformServices, the registered singleton and
        /// Application.Current are process-wide and are set only once.
        /// </summary>
        private static bool started;

        public static void Init()
        {
            if (started)
                return;
            started = true;
            Device.PlatformServices = new TestPlatform();
            // Registered so that ISystemResourcesProvider lookups through DependencyService find
            // an empty resource dictionary.
            Xamarin.Forms.DependencyService.RegisterSingleton<ISystemResourcesProvider>(new TestPlatform());
            Application.Current = new Application();
            Application.Current.Resources["LabelTextColor"] = Color.Black;
        }

        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => "Test";
        /// <summary>
        /// Runs the action at once on the calling thread, which is consistent with IsInvokeRequired
        /// being false.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();
        /// <summary>
        /// No ticker, stream, storage, timer or URI opening is provided; these calls throw
        /// NotSupportedException.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        /// <summary>
        /// The hashes return the input unchanged.
        /// </summary>
        public string GetHash(string input) => input;
        public string GetMD5Hash(string input) => input;
        /// <summary>
        /// Every named font size is 14.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        public Color GetNamedColor(string name) => Color.Default;
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() { }
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
