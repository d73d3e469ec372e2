namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// How a tool's text is aligned.
	/// </summary>
	public enum AddoTextAlignment
	{
		Left,
		Center,
		Right
	}
}
