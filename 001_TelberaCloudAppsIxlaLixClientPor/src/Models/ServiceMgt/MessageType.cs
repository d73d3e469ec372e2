namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// The kind of a message shown to the user and how it is shown.
	/// </summary>
	public enum MessageType
	{
		Standard,
		Error,
		Warning,
		Question,
		Information,
		Success,
		Message,
		Dialogbox,
		Confirmation,
		ButtonClick,
		ActivityResult,
		Banner,
		Modal,
		Flash,
		Toast,
		PageForward
	}
}
