namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// What is done with a document; View is the default.
	/// </summary>
	public enum DocumentActionType { View, CheckOut, CheckIn }
}
