// Stand-in for Xamarin.Essentials' MainThread, which throws on net10.0: hands on to the main thread of
// the Xamarin.Forms platform the host sets up.
using System;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The app's main (UI) thread.
    /// </summary>
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => Device.BeginInvokeOnMainThread(action);
    }
}
