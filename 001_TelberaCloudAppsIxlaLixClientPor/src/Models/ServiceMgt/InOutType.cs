namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// Whether an action parameter is sent, returned or both.
	/// </summary>
	public enum InOutType { In, Out, InOut }
}
