/*
 * Attachment bundle whose support text, key reference and LUName start as empty strings rather
 * than null. The FileAttchments list starts null until it is assigned.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class ActionAttachments
	{
		[Field("AttachmentSupport")]
		public string AttachmentSupport { get; set; } = string.Empty;
		[Field("KeyRef")]
		public string KeyRef { get; set; } = string.Empty;
		[Field("LUName")]
		public string LUName { get; set; } = string.Empty;
		[ChildResourceField]
		public List<FileAttchment> FileAttchments { get; set; }
	}
}
