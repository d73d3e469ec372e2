// Stand-in for the App Center SDK (Microsoft.AppCenter), which is not served: the crash and
// analytics service is an outside one. What would be sent is written to a log file; nothing is sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.AppCenter
{
    /// <summary>
    /// Starts the services and keeps the log that stands in for the service.
    /// </summary>
    public static class AppCenter
    {
        private static readonly object LogLock = new object();

        /// <summary>
        /// The file the stand-in writes to; by default appcenter.log in the program's folder under
        /// the user's local application data.
        /// </summary>
        public static string LogPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            AppDomain.CurrentDomain.FriendlyName, "appcenter.log");

        /// <summary>
        /// Starts the given services. The secret is not written to the log.
        /// </summary>
        public static void Start(string appSecret, params Type[] services)
        {
            Write("start " + string.Join(", ", services.Select(s => s.Name)));
        }

        /// <summary>
        /// Adds one line, with the time, to the log.
        /// </summary>
        internal static void Write(string line, IDictionary<string, string> properties = null)
        {
            if (properties?.Count > 0)
            {
                line += " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
            }

            lock (LogLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(LogPath));
                File.AppendAllText(LogPath, DateTime.UtcNow.ToString("o") + " " + line + Environment.NewLine);
            }
        }
    }
}
