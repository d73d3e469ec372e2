using Telbera.Cloud.Apps.IxlaLix.Client.Portable;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// One button of an attachment panel: its text and the document it opens.
    /// </summary>
    public class AddoAttachmentListButtonTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
        public bool Visibility { get; set; } = true;
        public string DisplayText { get; set; } = string.Empty;
        public string BackEndLogic { get; set; } = string.Empty;
        public Attachment Attachment { get; set; }
    }
}
