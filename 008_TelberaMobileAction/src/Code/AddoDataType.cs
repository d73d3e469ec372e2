namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// How a button condition compares a value (the fourth part of name^operator^value^type).
    /// </summary>
    public enum AddoDataType
    {
        Text,
        Integer,
        Number,
        Date,
        DateTime,
        Time,
        Boolean
    }
}
