// Stand-in for Microsoft.AppCenter.Crashes, which is not served: errors go to the AppCenter log.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>
    /// Handled errors.
    /// </summary>
    public static class Crashes
    {
        /// <summary>
        /// Writes the error, its properties and its attachments.
        /// </summary>
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            AppCenter.Write("error " + exception?.GetType().FullName + ": " + exception?.Message, properties);
            foreach (var attachment in attachments ?? Array.Empty<ErrorAttachmentLog>())
            {
                AppCenter.Write("attachment " + attachment.FileName + Environment.NewLine + attachment.Text);
            }
        }
    }

    /// <summary>
    /// A text file sent with an error.
    /// </summary>
    public class ErrorAttachmentLog
    {
        public string Text { get; private set; }

        public string FileName { get; private set; }

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName)
        {
            return new ErrorAttachmentLog { Text = text, FileName = fileName };
        }
    }
}
