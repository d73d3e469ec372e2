namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	/// <summary>
	/// One named parameter of an action request.
	/// </summary>
	public class RequestParameter
	{
		public string FieldName { get; set; }
	}
}
