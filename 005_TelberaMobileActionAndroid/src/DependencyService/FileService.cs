using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telbera.Common.Extensions;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Models;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using Android.Webkit;
using AndroidX.Core.Content;
using Java.IO;

namespace Telbera.MobileAction.Android.DependencyService
{
    /// <inheritdoc/>
    public class FileService : IFileService
    {
        /// <inheritdoc/>
        public string DocumentsPath => Path.Combine(global::Android.OS.Environment.ExternalStorageDirectory.ToString(), "Android", "data", Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.ApplicationContext.PackageName);
        /// <inheritdoc/>
        public string GetDatabasePath(string databaseName)
        {
            // The database file sits directly under DocumentsPath.
            return Path.Combine(this.DocumentsPath, databaseName);
        }
        public Task<AudioRecorderResult> OpenAudioRecorder()
        {
            TaskCompletionSource<AudioRecorderResult> result = new TaskCompletionSource<AudioRecorderResult>();
            var intent = new Intent(MediaStore.Audio.Media.RecordSoundAction);

            // Only MainActivity can hand the result back, so any other current activity resolves
            // to null at once.
            if (IsIntentAvailable(intent) && Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity is MainActivity mainActivity)
            {
                // Request code 0 marks the audio recorder result in MainActivity.
                mainActivity.AudioRecorderTaskCompletionSource = result;
                mainActivity.StartActivityForResult(intent, 0);
            }
            else
            {
                // Null means that no recorder app exists, or that the current activity is not
                // MainActivity.
                result.SetResult(null);
            }

            return result.Task;
        }

        public Task<Models.Attachment> OpenFilePicker()
        {
            TaskCompletionSource<Models.Attachment> result = new TaskCompletionSource<Models.Attachment>();
            var intent = new Intent(Intent.ActionGetContent);
            // Any MIME type is accepted. The openable category limits results to content that can
            // be read as a stream.
            intent.SetType("*/*");
            intent.AddCategory(Intent.CategoryOpenable);

            if (IsIntentAvailable(intent) && Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity is MainActivity mainActivity)
            {
                mainActivity.FilePickerTaskCompletionSource = result;
                // Request code 1 marks the file picker result.
                mainActivity.StartActivityForResult(intent, 1);
            }
            else
            {
                result.SetResult(null);
            }

            return result.Task;
        }

        static bool IsIntentAvailable(Intent intent)
        {
            // MatchDefaultOnly counts only activities that can handle an implicit intent.
            return Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly).Any();
        }
        /// <summary> Save the stream to specified Folder / File and also create the folder if it doesn't exists</summary>
        /// <param name="filePath">Absolute file path</param>
        /// <param name="stream">File content stream</param>
        public void Save(string filePath, Stream stream)
        {
            // The file prefix is removed so the path can be used as a plain file system path.
            filePath = filePath.RemoveFilePrefix();
            string createdfile = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(createdfile))
            {
                this.CreateDirectory(createdfile);
            }
            // FileMode.Create replaces an existing file. The source stream is copied from its
            // current position.
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                stream.CopyTo(fs);
            }
        }
        /// <summary> Load stream for given file</summary>
        /// <param name="filePath">Absolute file path</param>
        /// <returns>File content stream</returns>
        public Stream Load(string filePath)
        {
            filePath = filePath.RemoveFilePrefix();
            return new FileStream(filePath, FileMode.Open, FileAccess.Read);
        }
        /// <inheritdoc />
        public byte[] ConvertVideo(string filePath)
        {
            try
            {
                // Reads the whole file into memory, 1024 bytes at a time.
                var file = new FileInputStream(filePath);
                var buffer = new byte[1024];
                var bs = new ByteArrayOutputStream();
                bool failed = false;
                try
                {
                    int read;
                    // Java read returns -1 at end of stream, and a read of 0 bytes simply loops
                    // again.
                    while ((read = file.Read(buffer)) > -1)
                        bs.Write(buffer, 0, read);

                }
                catch (System.IO.IOException)
                {
                    failed = true;
                    throw;
                }
                finally
                {
                    try
                    {
                        file.Close();
                    }
                    catch (System.IO.IOException)
                    {
                        // A close failure is raised only when the read itself worked, so it never
                        // hides the first error.
                        if (!failed)
                        {
                            throw;
                        }
                    }
                }
                bs.Flush();
                return bs.ToByteArray();
            }
            catch (Java.IO.IOException)
            {
            }
            // Null is returned when a Java IOException occurs.
            return null;
        }
        /// <summary> Create a new file on given file path and return the file stream</summary>
        /// <param name="filePath">Absolute file path</param>
        /// <returns>File content stream</returns>
        public Stream Create(string filePath)
        {
            filePath = filePath.RemoveFilePrefix();
            FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite);

            return fileStream;
        }
        /// <summary>
        /// Opens we the given file path using default application in device.
        /// If it is not specified, it will prompt with application choosing popup
        /// </summary>
        /// <param name="filePath">Absolute file path</param>
        public void Open(string filePath)
        {
            try
            {
                if (!string.IsNullOrEmpty(filePath))
                {
                    string extension = System.IO.Path.GetExtension(filePath);
                    string mimeType = string.IsNullOrEmpty(extension) ? null : MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension.ToLower().Replace(".", string.Empty));
                    // Gets the file's info

                    Java.IO.File file = new Java.IO.File(filePath);

                    // Start the viewing activity
                    Intent intent = new Intent(Intent.ActionView);
                    Context context = global::Android.App.Application.Context;
                    // The authority must match the FileProvider declared as the package name plus
                    // ".fileprovider".
                    var uri = FileProvider.GetUriForFile(context, context.PackageName + ".fileprovider", file);
                    intent.SetDataAndType(uri, mimeType ?? "*/*");
                    intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    // NewTask is needed because the activity is started from the application
                    // context. The read grant lets the viewer open the URI.
                    intent.AddFlags(ActivityFlags.NewTask);
                    intent.AddFlags(ActivityFlags.NewDocument);

                    // Any failure, including the case where no viewer exists, is ignored silently.
                    context.StartActivity(intent);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Checks given file exists or not
        /// </summary>
        /// <param name="filePath">Absolute file path</param>
        /// <returns>Returns true if it exists.</returns>
        public bool Exists(string filePath)
        {
            filePath = filePath.RemoveFilePrefix();
            return System.IO.File.Exists(filePath);
        }
        /// <summary>Deletes the the given file</summary>/// 
        /// <param name="filePath">Absolute file path</param>
        public void Delete(string filePath)
        {
            filePath = filePath.RemoveFilePrefix();
            System.IO.File.Delete(filePath);
        }

        /// <summary> Delete the given folder</summary>
        /// <param name="path">Absolute folder path</param>
        public void DeleteDirectory(string path)
        {
            path = path.RemoveFilePrefix();
            if (DirectoryExists(path))
            {
                // The delete is recursive and does nothing when the folder is missing.
                Directory.Delete(path, true);
            }
        }

        /// <summary> Checks whether the given directory exists or not</summary>
        /// <param name="path">Absolute folder path</param>
        /// <returns>Returns true if the directory exists</returns>
        static bool DirectoryExists(string path)
        {
            path = path.RemoveFilePrefix();
            return Directory.Exists(path);
        }

        /// <summary>
        /// Creates a new folder for given path.
        /// If this folder already exists, it will skips this process
        /// </summary>
        /// <param name="path">Absolute folder path</param>
        public void CreateDirectory(string path)
        {
            path = path.RemoveFilePrefix();
            if (!DirectoryExists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary> Get last updated datetime for given file path</summary>
        /// <param name="filePath">Absolute file path</param>
        /// <returns>Last modified date time</returns>
        public DateTime GetLastWriteTime(string filePath)
        {
            filePath = filePath.RemoveFilePrefix();
            // System.IO returns a fixed minimum date instead of throwing when the file does not
            // exist.
            return System.IO.File.GetLastWriteTime(filePath);
        }
    }
}
