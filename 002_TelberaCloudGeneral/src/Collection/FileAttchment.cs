/*
 * Holds one file sent with an action: its name, content type, class, format and data.
 */
namespace Telbera.Cloud.General.Collection
{
    /// <summary>
    /// A file sent with an action.
    /// </summary>
    public class FileAttchment
    {
        public string FileName { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// Nothing here keeps this text form in step with FileData; each is set separately.
        /// </summary>
        public string FileDataString { get; set; }
        public byte[] FileData { get; set; }
        public string FileClass { get; set; }
        public string FileFormat { get; set; }
    }
}
