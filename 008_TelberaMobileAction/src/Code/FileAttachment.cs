using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// A file to check in as a document: the cloud's file attachment with a title that can be set and the document keys.
    /// </summary>
    public class FileAttachment : FileAttchment
    {
        private string _fileTitle;

        /// <summary>
        /// The title set, or else the file name without its extension.
        /// </summary>
        public new string FileTitle
        {
            get => _fileTitle ?? base.FileTitle;
            set => _fileTitle = value;
        }

        public string KeyRef { get; set; }

        public string LuName { get; set; }

        public string GroupId { get; set; }
    }
}
