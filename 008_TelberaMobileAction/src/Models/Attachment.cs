/*
 * Carries an attachment's name and bytes as event arguments, built either from a cloud client
 * attachment or from a local path with its content. The first constructor decodes Base64 FileData
 * and leaves FilePath and ContentType null. The second derives the name and MIME type from the
 * path.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Common.Extensions;
using System;
using System.IO;

namespace Telbera.MobileAction.Models
{
    public class Attachment: EventArgs
    {
        public Attachment(Cloud.Apps.IxlaLix.Client.Portable.Attachment fileAttachment)
        {
            FileName = fileAttachment.FileName;
            Content = Convert.FromBase64String(fileAttachment.FileData);
        }

        public Attachment(string filePath, byte[] content)
        {
            FilePath = filePath;
            FileName = Path.GetFileName(filePath);
            // Extension reads FileName, so FileName must be set first.
            ContentType = Telbera.Common.Extensions.Functions.GetMimeType(Extension);
            Content = content;
        }

        public string FileName { get; protected set; }

        public string FilePath { get; protected set; }

        public string ContentType { get; protected set; }

        public byte[] Content { get; protected set; }

        public int ContentLength
        {
            get
            {
                return Content?.Length ?? 0;
            }
        }

        public string Extension
        {
            get
            {
                return Path.GetExtension(FileName);
            }
        }
    }
}
