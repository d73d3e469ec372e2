/*
 * Describes a send mail tool as a data contract. The recipient, subject, description and
 * attachment pane are plain strings that start empty, beside the usual size, status and visibility
 * settings, and there is no logic.
 */
using System.Runtime.Serialization;

namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    [DataContract]
    public class WelralinSendMailTool : IWelralinTool
    {
        #region Instance Variables

        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = "Send Mail";

        [DataMember]
        public string MailSentTo { get; set; } = string.Empty;

        [DataMember]
        public string MailSubject { get; set; } = string.Empty;

        [DataMember]
        public string MailDesc { get; set; } = string.Empty;

        [DataMember]
        public string AttachmentPane { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        /// <summary>
        /// Set to Center explicitly; tools that leave ToolAlignment without an initializer start at
        /// the enum's zero value instead.
        /// </summary>
        [DataMember]
        public WelralinTextAlignment ToolAlignment { get; set; } = WelralinTextAlignment.Center;

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public double TextSize { get; set; } = 12;

        #endregion
    }
}
