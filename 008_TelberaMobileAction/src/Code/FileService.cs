/*
 * Wraps a platform file service, fetched on first use, behind static helpers. Load copies the
 * service's read stream into a byte array, and Save wraps a byte array in a stream for the service
 * to write. Two string extensions turn paths relative to the service's documents folder into
 * absolute paths and back.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Telbera.Common.Extensions;
using Telbera.MobileAction.DependencyService;
using Xamarin.Forms;

namespace Telbera.MobileAction.Code
{
    public static class FileService
    {
        public const string FilePrefix = "file://";
        private static IFileService _instance;
        /// <summary>
        /// The service is looked up on first access and cached; if the lookup gives null, it is
        /// tried again on the next access.
        /// </summary>
        public static IFileService Instance => _instance ?? (_instance = Xamarin.Forms.DependencyService.Get<IFileService>());

        public static byte[] Load(string filePath)
        {
            // Both streams are disposed once the bytes are copied, so the caller gets a plain
            // array with no open handle.
            using (var fileStream = Instance.Load(filePath))
            using (var memoryStream = new MemoryStream())
            {
                fileStream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        public static void Save(string filePath, byte[] content)
        {
            using (var memoryStream = new MemoryStream(content))
            {
                Instance.Save(filePath, memoryStream);
            }
        }

        public static string ToAbsolutePath(this string path)
        {
            // Leading slashes are trimmed because Path.Combine returns the second part unchanged
            // when it is rooted. For example, "/img/a.png" becomes DocumentsPath joined with
            // "img/a.png". Null or empty input is returned as is.
            return string.IsNullOrEmpty(path) ? path : Path.Combine(Instance.DocumentsPath, path.TrimStart('\\', '/'));
        }

        public static string ToRelativePath(this string path)
        {
            return string.IsNullOrEmpty(path) ? path : path.Replace(Instance.DocumentsPath, string.Empty).RemoveFilePrefix().TrimStart('\\', '/');
        }
    }
}
