using Telbera.MobileAction.Properties;

namespace Telbera.MobileAction.Models
{
    public static class AttachmentTypeExtensions
    {
        /// <summary>
        /// The translated text named after the attachment type, or else the type's name.
        /// </summary>
        public static string GetName(this AttachmentType type)
        {
            return Resources.ResourceManager.GetString(type.ToString(), Resources.Culture) ?? type.ToString();
        }
    }
}
