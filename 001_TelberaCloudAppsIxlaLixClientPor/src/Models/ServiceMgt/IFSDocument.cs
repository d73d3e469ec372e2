/*
 * Plain document record holding identifying strings, file extensions and paths, original and view
 * content as byte arrays, file data as a string, and success and error fields for the outcome. It
 * has no Field attributes.
 */
using System;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class IFSDocument
	{
		public string Class { get; set; }
		public string No { get; set; }
		public string Sheet { get; set; }
		public string Rev { get; set; }
		public string Type { get; set; }
		public string Title { get; set; }
		public string ObjId { get; set; }
		public string ObjVersion { get; set; }
		public string FileExt { get; set; }
		public string ViewExt { get; set; }
		public string LocalPath { get; set; }
		public string LocalFileName { get; set; }
		public string OriginalFileName { get; set; }
		public string FormatSize { get; set; }
		public string LuName { get; set; }
		public string Language { get; set; }
		public string NumberCreationMode { get; set; }
		public string NumberKeyInput { get; set; }
		public byte[] BinaryDataOriginal { get; set; }
		public byte[] BinaryDataView { get; set; }
		public string DbLocale { get; set; }
		/// <summary>
		/// Starts as the name of DocumentActionType.View. AppOwner below starts as IFSAPP, the same
		/// text as ToolDefault.AppOwner.
		/// </summary>
		public string DocumentAction { get; set; } = DocumentActionType.View.ToString();
		public string AppOwner { get; set; } = "IFSAPP";
		public string FileData { get; set; }
		public string DocState { get; set; }
		public string ErrorMessage { get; set; }
		public bool IsSuccess { get; set; }
	}
}
