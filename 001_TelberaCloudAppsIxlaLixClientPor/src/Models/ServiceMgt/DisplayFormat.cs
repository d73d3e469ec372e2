namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// How a tool shows its value.
	/// </summary>
	public enum DisplayFormat
	{
		Text,
		Amount,
		Date,
		DateTime,
		HyperLink
	}
}
