/*
 * Two layout directions; Vertical is 0 and so the default value.
 */
namespace Telbera.Cloud.General.Collection.Forms
{
    public enum Orientation
    {
        Vertical,
        Horizontal
    }
}
