using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Telbera.Common.Code
{
    /// <summary>
    /// Dialogs, files and conversions shared by the app's pages.
    /// </summary>
    public static class CommonOperations
    {
        private const string Ok = "OK";
        private const string Cancel = "Cancel";

        /// <summary>
        /// Shows an error on the page; the caller is on the main thread.
        /// </summary>
        public static Task ShowErrorDialog(Page page, string message, string title = null)
        {
            return page.DisplayAlert(title, message, Ok);
        }

        /// <summary>
        /// Shows an error from any thread: the dialog opens on the main thread.
        /// </summary>
        public static void ShowErrorMessage(Page page, string message, string title = null)
        {
            Device.BeginInvokeOnMainThread(() => page.DisplayAlert(title, message, Ok));
        }

        /// <summary>
        /// Shows a message with its detail under it. The kind of message (an enum of the app) does
        /// not change the plain dialog.
        /// </summary>
        public static Task ShowDialog(Page page, string message, string title, string detail, Enum messageType)
        {
            return page.DisplayAlert(title, string.IsNullOrEmpty(detail) ? message : message + Environment.NewLine + detail, Ok);
        }

        /// <summary>
        /// Asks the user to confirm; true when accepted.
        /// </summary>
        public static Task<bool> ShowConfirmation(Page page, string title, string message)
        {
            return page.DisplayAlert(title, message, Ok, Cancel);
        }

        /// <summary>
        /// Lets the user choose one of the items on the current main page; gives the chosen index,
        /// or -1 when the sheet is dismissed. The plain sheet shows no icons.
        /// </summary>
        public static async Task<int> DisplayActionSheet(IList<string> items, IEnumerable<ImageSource> icons, string title)
        {
            var choice = await Application.Current.MainPage.DisplayActionSheet(title, Cancel, null, items.ToArray());
            return items.IndexOf(choice);
        }

        /// <summary>
        /// The app's icon, as the platform project ships it.
        /// </summary>
        public static ImageSource GetAppIcon()
        {
            return ImageSource.FromFile("icon.png");
        }

        /// <summary>
        /// The icon of a file's type, named by its extension (for example "pdf.png"); "file.png"
        /// when the name has none.
        /// </summary>
        public static ImageSource GetImageFile(string fileName)
        {
            var extension = Path.GetExtension(fileName)?.TrimStart('.').ToLowerInvariant();
            return ImageSource.FromFile((string.IsNullOrEmpty(extension) ? "file" : extension) + ".png");
        }

        /// <summary>
        /// Where a file is kept on the device: the folders and the file name, relative to the app's
        /// documents folder. An empty file name comes back as it is.
        /// </summary>
        public static string GetLocalTargetPath(string fileName, params string[] folders)
        {
            return string.IsNullOrEmpty(fileName) ? fileName : Path.Combine(folders.Append(fileName).ToArray());
        }

        /// <summary>
        /// The content of a demo document that the app ships as an embedded resource, found by its
        /// resource name in the app's assemblies; null when none holds it.
        /// </summary>
        public static byte[] GetDemoContent(string resourceName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                using (var stream = assembly.GetManifestResourceStream(resourceName))
                {
                    if (stream != null)
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            stream.CopyTo(memoryStream);
                            return memoryStream.ToArray();
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Reads a number written with a '.' decimal mark; text that is not a number gives 0.
        /// </summary>
        public static float ToFloat(string value)
        {
            float.TryParse(value?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var result);
            return result;
        }
    }
}
