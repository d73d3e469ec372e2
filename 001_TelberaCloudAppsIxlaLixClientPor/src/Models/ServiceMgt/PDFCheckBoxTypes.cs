namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	/// <summary>
	/// How a yes/no value is written into a PDF check box.
	/// </summary>
	public enum PDFCheckBoxTypes
	{
		English
	}
}
