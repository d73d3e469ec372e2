namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// Where a tool's message is shown.
	/// </summary>
	public enum MessageBoxType
	{
		AlertDialog,
		DisplayAlert,
		PushNotification,
		Flash,
		All
	}
}
