using System;
using System.Diagnostics;

namespace Telbera.Cloud.General
{
    /// <summary>
    /// Writes the library's log lines to the trace listeners, at or above MinimumLevel.
    /// </summary>
    public class LogHelper
    {
        public enum LogType
        {
            Debug,
            Information,
            Warning,
            Error
        }

        public static LogHelper Instance { get; set; } = new LogHelper();

        public LogType MinimumLevel { get; set; } = LogType.Information;

        public void WriteLog(string message, LogType logType, string systemId = null)
        {
            if (logType < MinimumLevel)
            {
                return;
            }

            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss} {1}{2}: {3}", DateTime.Now, logType,
                string.IsNullOrEmpty(systemId) ? string.Empty : " [" + systemId + "]", message));
        }
    }
}
