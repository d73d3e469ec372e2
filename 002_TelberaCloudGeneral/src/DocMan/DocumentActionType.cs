namespace Telbera.Cloud.General.DocMan
{
    /// <summary>
    /// Enum DocumentActionType
    /// </summary>
    public enum DocumentActionType
    {
        /// <summary>
        /// View is 0 and therefore the default value of an unset field of this type.
        /// </summary>
        View, CheckOut, CheckIn
    }
}
