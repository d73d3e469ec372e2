/*
 * File attachment holding a name, content type, Field-tagged string data and raw bytes. The
 * extension, image check and title are all recomputed from FileName on each read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class FileAttchment
	{
		[Field("FileName")]
		public string FileName { get; set; }
		[Field("ContentType")]
		public string ContentType { get; set; }
		[Field("FileStringData")]
		public string FileDataString { get; set; }
		public byte[] FileData { get; set; }
		public string FileClass { get; set; }
		public string FileFormat { get; set; }
		public string FileExtension
		{
			get
			{
				if (!string.IsNullOrEmpty(FileName))
				{
					// Dots are stripped and the text is lower-cased, so report.PDF gives pdf. A
					// name with no extension gives an empty string.
					return Path.GetExtension(FileName).Replace(".", "").ToLower();
				}
				return string.Empty;
			}
		}
		public bool IsAnImage
		{
			get
			{
				if (!string.IsNullOrEmpty(FileExtension))
				{
					// Thirteen lower-case extensions; this list is rebuilt on every read.
					List<string> AllImageExt = new List<string>(){ "jpg", "jpeg", "jif", "jfif", "png", "gif", "bmp", "tif", "tiff", "jp2", "jpx", "j2k", "j2c" };
					return AllImageExt.Contains(FileExtension);
				}
				return false;
			}
		}
		public string FileTitle
		{
			get
			{
				if (!string.IsNullOrEmpty(FileName))
				{
					return Path.GetFileNameWithoutExtension(FileName) ?? "";
				}
				return string.Empty;
			}
		}
	}
}
