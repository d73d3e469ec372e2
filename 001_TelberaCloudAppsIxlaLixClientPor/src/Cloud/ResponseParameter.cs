namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	/// <summary>
	/// One parameter of an action response row.
	/// </summary>
	public class ResponseParameter
	{
	}
}
