// Stand-in for Xam.Plugin.Media (CrossMedia and its implementation), which is not served: this machine
// has no camera or gallery, so both take their files from a folder the host names.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    /// <summary>
    /// The media service of this device.
    /// </summary>
    public static class CrossMedia
    {
        public static MediaImplementation Current { get; } = new MediaImplementation();

        /// <summary>
        /// The folder that stands in for what the camera sees and for the gallery; none by default.
        /// </summary>
        public static string MediaFolder { get; set; }
    }

    /// <summary>
    /// Photos and videos from <see cref="CrossMedia.MediaFolder"/>: each call hands out a copy of the
    /// folder's first file of that kind, by name, and null when it holds none, as a cancelled pick does.
    /// </summary>
    public class MediaImplementation
    {
        static readonly string[] PhotoExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp", ".heic" };
        static readonly string[] VideoExtensions = { ".mp4", ".mov", ".3gp", ".avi", ".mkv", ".webm" };

        public bool IsCameraAvailable => Directory.Exists(CrossMedia.MediaFolder);

        public bool IsTakePhotoSupported => true;

        public bool IsPickPhotoSupported => true;

        public bool IsTakeVideoSupported => true;

        public bool IsPickVideoSupported => true;

        public Task<bool> Initialize() => Task.FromResult(true);

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options) => Task.FromResult(Copy(PhotoExtensions));

        public Task<MediaFile> PickPhotoAsync() => Task.FromResult(Copy(PhotoExtensions));

        public Task<MediaFile> TakeVideoAsync(StoreVideoOptions options) => Task.FromResult(Copy(VideoExtensions));

        public Task<MediaFile> PickVideoAsync() => Task.FromResult(Copy(VideoExtensions));

        /// <summary>
        /// Copies the file to a temporary one the caller owns, as the camera writes a new file.
        /// </summary>
        static MediaFile Copy(string[] extensions)
        {
            if (!Directory.Exists(CrossMedia.MediaFolder))
            {
                return null;
            }
            var source = Directory.GetFiles(CrossMedia.MediaFolder)
                .Where(file => extensions.Contains(Path.GetExtension(file).ToLowerInvariant()))
                .OrderBy(file => file, StringComparer.Ordinal)
                .FirstOrDefault();
            if (source == null)
            {
                return null;
            }
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + Path.GetExtension(source));
            File.Copy(source, path);
            return new MediaFile(path);
        }
    }
}
