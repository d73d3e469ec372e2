// Stand-in for Xam.Plugin.Media's Plugin.Media.Abstractions types (MediaFile, StoreCameraMediaOptions,
// StoreVideoOptions), which are not served.
using System;
using System.IO;

namespace Plugin.Media.Abstractions
{
    /// <summary>
    /// Options of a photo taken with the camera.
    /// </summary>
    public class StoreCameraMediaOptions
    {
    }

    /// <summary>
    /// Options of a video taken with the camera.
    /// </summary>
    public class StoreVideoOptions : StoreCameraMediaOptions
    {
    }

    /// <summary>
    /// A photo or video file on the device.
    /// </summary>
    public class MediaFile : IDisposable
    {
        public MediaFile(string path) => Path = path;

        public string Path { get; }

        public Stream GetStream() => File.OpenRead(Path);

        public void Dispose()
        {
        }
    }
}
