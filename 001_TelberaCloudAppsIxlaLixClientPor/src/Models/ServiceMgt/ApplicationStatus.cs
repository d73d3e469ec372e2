namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// What the cloud says of an app against the version the client holds.
	/// </summary>
	public enum ApplicationStatus
	{
		New,
		Active,
		Update,
		UnAssign,
		Removed,
		DeleteSecurity
	}
}
