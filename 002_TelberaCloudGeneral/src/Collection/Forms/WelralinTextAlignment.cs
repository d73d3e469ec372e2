/*
 * Three alignments; Left is zero, so unset alignment properties read Left.
 */
namespace Telbera.Cloud.General.Collection.Forms
{
    public enum WelralinTextAlignment
    {
        Left,
        Center,
        Right
    }
}
