// Stand in for the platform services 005 implements on Android (DependencyService/FileService,
// NotificationService, DeviceInstallationService, AdalAuthenticator), on this machine's file system
// and console, for the push service (Firebase Cloud Messaging) and for MSAL's sign-in window.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Identity.Client.Extensibility;
using Telbera.Common.Code;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DependencyService;
using Telbera.MobileAction.Models;
using Xamarin.Forms;

namespace Telbera.MobileAction.Host
{
    /// <summary>
    /// Files in the data folder, where the SQLite database and documents live; relative paths are
    /// taken from there. No recorder app is on this machine, so it gives null, as on an Android device
    /// without one; the file picker takes its file from the data folder.
    /// </summary>
    public class FileService : IFileService
    {
        public FileService(string documentsPath) => DocumentsPath = documentsPath;

        public string DocumentsPath { get; }

        string Full(string path) => Path.Combine(DocumentsPath, path.StartsWith("file://") ? path.Substring("file://".Length) : path);

        public string GetDatabasePath(string databaseName) => Path.Combine(DocumentsPath, databaseName);

        public void Save(string filePath, Stream stream)
        {
            filePath = Full(filePath);
            Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            using (var file = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                stream.CopyTo(file);
        }

        public Stream Load(string filePath) => new FileStream(Full(filePath), FileMode.Open, FileAccess.Read);
        public Stream Create(string filePath) => new FileStream(Full(filePath), FileMode.Create, FileAccess.ReadWrite);
        public byte[] ConvertVideo(string filePath) => File.ReadAllBytes(Full(filePath));
        public void Open(string filePath) => Console.WriteLine($"(opens {Full(filePath)} in its viewer)");
        public bool Exists(string filePath) => File.Exists(Full(filePath));
        public void Delete(string filePath) => File.Delete(Full(filePath));
        public void CreateDirectory(string path) => Directory.CreateDirectory(Full(path));
        public DateTime GetLastWriteTime(string filePath) => File.GetLastWriteTime(Full(filePath));
        public Task<AudioRecorderResult> OpenAudioRecorder() => Task.FromResult<AudioRecorderResult>(null);

        /// <summary>
        /// The file picker: the first file (by name) in the data folder's "pick" folder, as the picked
        /// file; none there is a cancelled pick.
        /// </summary>
        public Task<Attachment> OpenFilePicker()
        {
            var folder = Full("pick");
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(i => i).FirstOrDefault() : null;
            return Task.FromResult(file == null ? null : new Attachment(Path.GetFileName(file), File.ReadAllBytes(file)));
        }

        public void DeleteDirectory(string path)
        {
            if (Directory.Exists(Full(path)))
                Directory.Delete(Full(path), true);
        }
    }

    /// <summary>
    /// Local notifications, printed on the console.
    /// </summary>
    public class NotificationService : INotificationService
    {
        int messageId = -1;

        public event EventHandler NotificationReceived;

        public void Initialize()
        {
        }

        public int ShowNotification(string title, string message, ImageSource icon)
        {
            Console.WriteLine($"(notification) {title}: {message}");
            return ++messageId;
        }

        public void ReceiveNotification(string title, string message, ImageSource icon) =>
            NotificationReceived?.Invoke(null, new NotificationEventArgs { Title = title, Message = message, Icon = icon ?? CommonOperations.GetAppIcon() });
    }

    /// <summary>
    /// The device's push installation, as 005 makes it: the device id, the push service "fcm" and the
    /// token the push service handed the device, with the first tag.
    /// </summary>
    public class DeviceInstallationService : IDeviceInstallationService
    {
        public string Token { get; set; }

        /// <summary>
        /// The push service stand-in is always there.
        /// </summary>
        public bool NotificationsSupported => true;

        /// <summary>
        /// As on Android, where both read the Android id, the device id that the app tags its
        /// installation with.
        /// </summary>
        public string GetDeviceId() => Plugin.DeviceInfo.CrossDeviceInfo.Current.Id;

        public DeviceInstallation GetDeviceInstallation(params string[] tags)
        {
            if (string.IsNullOrWhiteSpace(Token))
                throw new Exception("Unable to resolve token for FCM");
            var installation = new DeviceInstallation { InstallationId = GetDeviceId(), Platform = "fcm", PushChannel = Token };
            installation.Tags.AddRange(tags);
            return installation;
        }
    }

    /// <summary>
    /// Stands in for the push service (Firebase Cloud Messaging), which can't be had here: it hands the
    /// device its token, made once and kept in the data folder, and pushes nothing.
    /// </summary>
    public static class PushService
    {
        /// <summary>
        /// The device's token, as Firebase's instance id gives it to MainActivity's OnSuccess.
        /// </summary>
        public static string GetToken(string dataPath)
        {
            var file = Path.Combine(dataPath, "push-token");
            if (!File.Exists(file))
                File.WriteAllText(file, Guid.NewGuid().ToString("N"));
            return File.ReadAllText(file);
        }
    }

    /// <summary>
    /// Stands in for ADAL's AD FS sign-in window: a prompt on the screen asks for the user's name. As the
    /// window does, a sign-in keeps the token data, here the user's name; a cancel keeps nothing.
    /// </summary>
    public class AdalAuthenticator : IAdalAuthenticator
    {
        public async Task<AuthenticationResultCode> Authenticate(string resource, string clientId, string returnUri, string adfsUri)
        {
            var user = await Xamarin.Forms.Application.Current.MainPage.DisplayPromptAsync("AD FS sign-in", $"Sign in to {resource} at {adfsUri}", "Sign in", "Cancel", "User name");
            if (string.IsNullOrEmpty(user))
                return AuthenticationResultCode.Canceled;
            AdalAuthentication.Instance.AdfsTokenData = user;
            return AuthenticationResultCode.Successful;
        }

        public void ClearADFS()
        {
        }
    }

    /// <summary>
    /// MSAL's sign-in window for Azure AD: none stands in here, since its token comes from Microsoft's
    /// authority, so the sign-in is cancelled.
    /// </summary>
    public class MsalWebUi : ICustomWebUi
    {
        public Task<Uri> AcquireAuthorizationCodeAsync(Uri authorizationUri, Uri redirectUri, CancellationToken cancellationToken)
        {
            Console.WriteLine($"(Azure AD sign-in at {authorizationUri.GetLeftPart(UriPartial.Path)} is not available on this machine)");
            return Task.FromCanceled<Uri>(new CancellationToken(true));
        }
    }
}
