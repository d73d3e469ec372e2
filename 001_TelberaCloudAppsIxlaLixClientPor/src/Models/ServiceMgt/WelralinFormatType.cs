namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// What a matching format rule changes on a tool; some members are the cloud's other spellings of one setting.
	/// </summary>
	public enum WelralinFormatType
	{
		NotSet,
		FontSize,
		FontColor,
		FontStyle,
		FontAttribute,
		BackgroundColor,
		BackGroundColor,
		Visible,
		Visibility,
		Enabled,
		Enable,
		ClearValue,
		ClearText
	}
}
