namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// How a condition joins the one before it.
	/// </summary>
	public enum WelralinOperator
	{
		None,
		And,
		Or
	}
}
