namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// Whether a condition opens or closes a bracketed group.
	/// </summary>
	public enum WelralinBracketType
	{
		None,
		Start,
		End
	}
}
