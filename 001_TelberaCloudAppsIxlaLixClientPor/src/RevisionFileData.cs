/*
 * Carries one document revision: its class, number and sheet, the new and old revision, a comment,
 * and the file content with its local path, name and extension.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
	public class RevisionFileData
	{
		[Field("DOC_CLASS")]
		public string DOC_CLASS { get; set; }

		[Field("DOC_NO")]
		public string DOC_NO { get; set; }

		[Field("DOC_SHEET")]
		public string DOC_SHEET { get; set; }

		[Field("DOC_REV")]
		public string DOC_REV { get; set; }

		[Field("DOC_REV_OLD")]
		public string DOC_REV_OLD { get; set; }

		[Field("REV_COMMENT")]
		public string REV_COMMENT { get; set; }

		/// <summary>
		/// FILE_DATA is a string, so the file content arrives and leaves as text.
		/// </summary>
		[Field("FILE_DATA")]
		public string FILE_DATA { get; set; }

		[Field("LOCAL_PATH")]
		public string LOCAL_PATH { get; set; }

		[Field("LOCAL_FILE_NAME")]
		public string LOCAL_FILE_NAME { get; set; }

		[Field("FILE_EXT")]
		public string FILE_EXT { get; set; }
	}
}
