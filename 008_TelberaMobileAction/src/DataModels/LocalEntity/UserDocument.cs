namespace Telbera.MobileAction.DataModels.LocalEntity
{
    /// <summary>
    /// A document of the environment (e.g. a help PDF), keyed by SystemId and Title.
    /// </summary>
    public class UserDocument
    {
        public string SystemId { get; set; }
        public string Title { get; set; }
        public byte[] BinaryData { get; set; }
        public bool IsEnvironmentDoc { get; set; }
    }
}
