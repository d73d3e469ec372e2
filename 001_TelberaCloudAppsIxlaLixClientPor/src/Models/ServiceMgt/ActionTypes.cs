namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// When an action code runs: codes starting with "D-" run by themselves.
	/// </summary>
	public enum ActionTypes
	{
		NotSet,
		Declare,
		NonAutomatic,
		Automatic,
		InputList,
		None
	}
}
