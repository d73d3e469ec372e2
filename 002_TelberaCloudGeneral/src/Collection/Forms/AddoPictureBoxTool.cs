/*
 * Holds the serializable settings of a picture box tool: display text, URL text, a picture, an
 * image binding name and a binding name, plus size and visibility flags. Picture, ImageBindingName
 * and BindingName have no initializer, so they start null, while the other strings start empty.
 */
using System.Runtime.Serialization;

namespace Telbera.Cloud.General.Collection.Forms
{
    [DataContract]
    public class AddoPictureBoxTool : IAddoTool
    {
        [DataMember]
        public string ToolName { get; set; } = string.Empty;

        [DataMember]
        public string DisplayText { get; set; } = string.Empty;

        [DataMember]
        public int ToolHeight { get; set; } = 40;

        [DataMember]
        public int ToolWidth { get; set; } = 100;

        [DataMember]
        public string UrlText { get; set; } = string.Empty;

        [DataMember]
        public string Picture { get; set; }

        [DataMember]
        public string ImageBindingName { get; set; }

        [DataMember]
        public string CheckStatus { get; set; } = string.Empty;

        [DataMember]
        public bool CheckStatusValue { get; set; } = true;

        [DataMember]
        public bool Visibility { get; set; } = true;

        [DataMember]
        public string BindingName { get; set; }
    }

}
