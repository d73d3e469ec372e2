namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Enum InOutType
    /// </summary>
    /// <remarks>Enum for whether a variable is for In, Out or both</remarks>
    public enum InOutType { In, Out, InOut };

    /// <summary>
    /// Enum IFSFileType
    /// </summary>
    /// <remarks>Enum for Any, View or Original file type</remarks>
    public enum IFSFileType { Any, View, Original }
}
