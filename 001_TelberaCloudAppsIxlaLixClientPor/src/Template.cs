/*
 * Describes a document template: its class, format, number, sheet, revision, title, file data,
 * status and mode. Below these sit untagged local fields such as the connected objects, checksum,
 * offline flag and DeviceId. FileName derives a file name from the title and the extension.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class Template : IDeviceInfo
	{
		[Field("DOCCLASS")]
		public string ClassValue { get; set; }

		[Field("TEMPLATE_CLASS")]
		public string TemplateClass { get; set; }

		[Field("DOC_CLASSNAME")]
		public string ClassDescription { get; set; }

		[Field("FORMAT_SIZE")]
		public string FormatValue { get; set; }

		[Field("FORMAT_DESCRIPTION")]
		public string FormatDescription { get; set; }

		[Field("DOC_NO")]
		public string DocNumber { get; set; }

		[Field("DOC_SHEET")]
		public string DocSheet { get; set; }

		[Field("DOCREV")]
		public string DocRevision { get; set; }

		[Field("DOCREVTEXT")]
		public string DocRevisionText { get; set; }

		[Field("LANGUAGE_CODE")]
		public string LanguageCode { get; set; }

		[Field("DOC_TITLE")]
		public string DocTitle { get; set; }

		[Field("INFO")]
		public string DocTitleInfo { get; set; }

		[Field("FILE_EXTENSION")]
		public string FileExtension { get; set; }

		[Field("FILE_DATA")]
		public string FileData { get; set; }

		[Field("STATUS")]
		public TemplateStatus Status { get; set; }

		[Field("MODE")]
		public TemplateMode Mode { get; set; }

		/// <summary>
		/// From here down, the properties carry no Field attribute, unlike those above.
		/// </summary>
		public string ObjectType { get; set; }

		public List<DocBoxLovValues> ConnectedObjects { get; set; }

		public string Checksum { get; set; }

		public bool IsOffline { get; set; }

		public string OperationDetails { get; set; }

		/// <summary>
		/// Joins the title with the lower-cased extension, so "Report" and "PDF" give "Report.pdf".
		/// Returns null when either one is null or empty.
		/// </summary>
		public string FileName
		{
			get
			{
				if (!string.IsNullOrEmpty(DocTitle) && !string.IsNullOrEmpty(FileExtension))
				{
					return $"{DocTitle}.{FileExtension.ToLower()}";
				}

				return null;
			}
		}

		public string DeviceId { get; set; }
	}
}
