// Stand-in for Xamarin.Essentials' Launcher and Browser, which throw on net10.0: this machine's console
// has no browser or other app to open, so what would be opened is printed.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Opens a URI in the app that handles it.
    /// </summary>
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine($"(opens {uri})");
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// How a web page is opened.
    /// </summary>
    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    /// <summary>
    /// Opens a web page in the browser.
    /// </summary>
    public static class Browser
    {
        public static Task OpenAsync(Uri uri) => OpenAsync(uri.ToString(), BrowserLaunchMode.SystemPreferred);

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Console.WriteLine($"(opens {uri} in the browser)");
            return Task.CompletedTask;
        }
    }
}
