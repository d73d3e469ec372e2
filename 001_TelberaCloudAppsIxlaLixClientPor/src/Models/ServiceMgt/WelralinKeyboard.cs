namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// The keyboard a text tool opens.
	/// </summary>
	public enum WelralinKeyboard
	{
		Default,
		Numeric
	}
}
