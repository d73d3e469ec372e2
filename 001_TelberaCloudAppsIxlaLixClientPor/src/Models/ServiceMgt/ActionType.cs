namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// What a tool's back-end result controls on the page.
	/// </summary>
	public enum ActionType
	{
		None,
		Normal,
		Visible,
		Visibility,
		Enable,
		Button,
		Accessibility,
		Hide,
		Access
	}
}
