namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Enum LayerPosition
    /// </summary>
    public enum LayerPosition { Top, Bottom, Middle };
}
