namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	/// <summary>
	/// A help document of the user or the environment.
	/// </summary>
	public class UserDocument
	{
		public string Title { get; set; }
		public string SystemId { get; set; }
		public bool IsEnvironmentDoc { get; set; }
		public byte[] BinaryData { get; set; }
	}
}
