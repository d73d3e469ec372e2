namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// The comparison of a format or submit condition.
	/// </summary>
	public enum WelralinCondition
	{
		NotSet,
		Equal,
		NotEqual,
		LessThan,
		GreaterThan
	}
}
