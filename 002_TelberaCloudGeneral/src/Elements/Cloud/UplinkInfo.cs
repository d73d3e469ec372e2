namespace Telbera.Cloud.General.Elements.Cloud
{
    /// <summary>
    /// Details of the back-end system the environment connects to.
    /// </summary>
    public class UplinkInfo
    {
        public string IFSVersion { get; set; }
    }
}
