using System.Collections.Generic;
using Telbera.MobileAction.DataModels.LocalConfigs;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// The files an attachment tool checks in with a button's action, and where they go.
    /// </summary>
    public class AttachmentSupport
    {
        public string AttachmentDetails { get; set; }

        public string KeyRef { get; set; }

        public string LuName { get; set; }

        public string GroupId { get; set; }

        public AddoAttachmentTool ToolProperty { get; set; }

        public List<FileAttachment> FileAttachments { get; set; } = new List<FileAttachment>();

        public bool ExecteFirst { get; set; }

        public string BackEndLogicCode { get; set; }

        public short DbOption { get; set; }

        /// <summary>
        /// The check-in runs with the button's action.
        /// </summary>
        public bool Execute { get; set; }
    }
}
