/*
 * PDF request holding the file name, data and path, and the names of the fields that hold them. It
 * also carries the library class and format, a SQL statement, per-field PdfParameter entries and
 * an ActionRequest of conditions.
 */
using System.Collections.Generic;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class PdfRequest
	{
		[Field("FILENAME")]
		public string FileName { get; set; }
		[Field("FILENAMEFIELD")]
		public string FileNameField { get; set; }
		[Field("FILEDATAFIELD")]
		public string FileDataField { get; set; }
		[Field("FILEDATA")]
		public string FileData { get; set; }
		[Field("FILEPATH")]
		public string FilePath { get; set; }
		[Field("LIBRARYCLASS")]
		public string LibraryClass { get; set; }
		[Field("LIBRARYFORMAT")]
		public string LibraryFormat { get; set; }
		[Field("SQLSTATEMENT")]
		public string SqlStatement { get; set; }
		[Field("ERRORMESSAGE")]
		public string ErrorMessage { get; set; }
		/// <summary>
		/// Starts as true, so a new request counts as successful until it is set otherwise.
		/// ServiceModeStatus below has no Field attribute.
		/// </summary>
		[Field("ISSUCCESS")]
		public bool IsSuccess { get; set; } = true;
		[ChildResourceField]
		public List<PdfParameter> FieldParameters { get; set; }
		[Field("CONDITIONPARAMETERS")]
		public ActionRequest ConditionParameters { get; set; }
		public ServiceModeStatus ServiceModeStatus { get; set; }
	}
}
