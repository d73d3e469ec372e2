namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// Where a file tool takes its files from.
	/// </summary>
	public enum FileSourceType
	{
		Photos,
		Documents,
		TemplatePDF
	}
}
