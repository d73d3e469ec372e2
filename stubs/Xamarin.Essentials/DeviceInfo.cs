// Stand-in for Xamarin.Essentials' DeviceInfo and DeviceDisplay, which throw on net10.0: the values of
// the Xamarin.Forms platform the host sets up.
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The device's platform.
    /// </summary>
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => new DevicePlatform(Device.RuntimePlatform);
    }

    /// <summary>
    /// A platform, by name.
    /// </summary>
    public readonly struct DevicePlatform
    {
        readonly string name;

        internal DevicePlatform(string name) => this.name = name;

        public override string ToString() => name ?? string.Empty;
    }

    /// <summary>
    /// The device's screen.
    /// </summary>
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(Device.Info.PixelScreenSize.Width);
    }

    /// <summary>
    /// The size of a screen in pixels.
    /// </summary>
    public readonly struct DisplayInfo
    {
        internal DisplayInfo(double width) => Width = width;

        public double Width { get; }
    }
}
