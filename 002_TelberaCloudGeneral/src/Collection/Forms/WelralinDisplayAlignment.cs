/*
 * Nine alignments, pairing Left, Right or Center with Top, Bottom or Middle; LeftTop is zero and
 * is the default.
 */
namespace Telbera.Cloud.General.Collection.Forms
{
    public enum WelralinDisplayAlignment
    {
        LeftTop,
        LeftBottom, 
        LeftMiddle, 
        RightTop,
        RightBottom, 
        RightMiddle, 
        CenterTop, 
        CenterBottom, 
        CenterMiddle
    }
}
