/*
 * Two file source kinds; an unset value is Image, member zero.
 */
namespace Telbera.Cloud.General.Collection.Forms
{
    public enum FileSourceType
    {
        Image,
        Document        
    }
}
