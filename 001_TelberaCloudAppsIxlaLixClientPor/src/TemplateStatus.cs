namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	/// <summary>
	/// The state of a document template.
	/// </summary>
	public enum TemplateStatus
	{
	}
}
