namespace Telbera.Cloud.General.Elements.Cloud
{
    /// <summary>
    /// A user guide document, asked for by title; BinaryData holds the file.
    /// </summary>
    public class UserDocument
    {
        public string SystemId { get; set; }
        public string Title { get; set; }
        public byte[] BinaryData { get; set; }
        public bool IsEnvironmentDoc { get; set; }
    }
}
