namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Same order as WelralinTextAlignment, so numeric values line up between the two.
    /// </summary>
    public enum WelralinToolListItemTextAlignment
    {
        Left,
        Center,
        Right
    }
}
