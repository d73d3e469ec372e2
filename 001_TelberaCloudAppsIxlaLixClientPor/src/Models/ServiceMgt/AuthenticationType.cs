namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// How the client signs in to the cloud.
	/// </summary>
	public enum AuthenticationType
	{
		None,
		Token,
		Adfs,
		ServiceMgt,
		AzureActiveDirectory,
		MicrosoftAzureActiveDirectory
	}
}
