namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// How an action request is sent to the cloud; two spellings of GET and POST are in use.
	/// </summary>
	public enum HttpPost
	{
		GET,
		POST,
		Get,
		Post,
		ExecuteAction
	}
}
