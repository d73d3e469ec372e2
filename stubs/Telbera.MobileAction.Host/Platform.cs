// Stands in for the Xamarin.Forms Android platform that Forms.Init sets up: Device.PlatformServices,
// Device.Info, the main-thread loop, timers and the system resources.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Telbera.MobileAction.Host
{
    /// <summary>
    /// The main thread: runs posted work in order on the thread that calls Run.
    /// </summary>
    public class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        Thread thread;

        public bool IsMainThread => Thread.CurrentThread == thread;

        public void BeginInvoke(Action action) => queue.Add(action);

        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));

        /// <summary>
        /// Runs posted work until idle returns false; idle is called each time the queue is empty.
        /// </summary>
        public void Run(Func<bool> idle)
        {
            thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            while (true)
            {
                while (queue.TryTake(out var action))
                    action();
                if (!idle())
                    return;
                queue.Take()();
            }
        }
    }

    /// <summary>
    /// Sets up Xamarin.Forms on this machine, as Forms.Init does on Android.
    /// </summary>
    public static class Platform
    {
        public static void Init(MainLoop loop, string dataPath)
        {
            Device.PlatformServices = new PlatformServices(loop, dataPath);
            // Animations tick on this loop, also when an earlier set-up in the process made the ticker.
            Ticker.SetDefault(null);
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Xamarin.Forms.DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        class PlatformServices : IPlatformServices
        {
            static readonly HttpClient http = new HttpClient();
            readonly MainLoop loop;
            readonly string dataPath;

            public PlatformServices(MainLoop loop, string dataPath)
            {
                this.loop = loop;
                this.dataPath = dataPath;
            }

            public bool IsInvokeRequired => !loop.IsMainThread;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => loop.BeginInvoke(action);
            public Ticker CreateTicker() => new HostTicker(loop);
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);
            public IIsolatedStorageFile GetUserStoreForApplication() => new IsolatedStorage(Path.Combine(dataPath, "IsolatedStorage"));
            public void OpenUriAction(Uri uri) => Console.WriteLine($"(opens {uri} in the browser)");
            public void QuitApplication() => Environment.Exit(0);
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10,
                NamedSize.Small or NamedSize.Caption => 12,
                NamedSize.Medium => 17,
                NamedSize.Large => 22,
                NamedSize.Title => 20,
                NamedSize.Subtitle => 16,
                NamedSize.Header => 24,
                _ => 14
            };

            /// <summary>
            /// Calls back on the main thread after each interval while the callback returns true.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) =>
                Task.Delay(interval).ContinueWith(_ => loop.BeginInvoke(() =>
                {
                    if (callback())
                        StartTimer(interval, callback);
                }));
        }

        /// <summary>
        /// Drives animations: signals every 16 ms on the main thread while an animation runs.
        /// </summary>
        class HostTicker : Ticker
        {
            readonly MainLoop loop;
            Timer timer;

            public HostTicker(MainLoop loop) => this.loop = loop;

            protected override void EnableTimer() => timer = new Timer(_ => loop.BeginInvoke(() => SendSignals()), null, 16, 16);

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }

        class HostDeviceInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>
        /// The application's own storage, in a folder of the data folder.
        /// </summary>
        class IsolatedStorage : IIsolatedStorageFile
        {
            readonly string root;

            public IsolatedStorage(string root) => this.root = root;

            string Full(string path) => Path.Combine(root, path);
            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }
    }
}
