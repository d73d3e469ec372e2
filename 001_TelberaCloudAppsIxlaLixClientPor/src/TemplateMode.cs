namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	/// <summary>
	/// How a document template is used.
	/// </summary>
	public enum TemplateMode
	{
	}
}
