namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// The font style a format rule sets.
	/// </summary>
	public enum WelralinFontAttributes
	{
		NotSet,
		Regular,
		Bold,
		Italic
	}
}
