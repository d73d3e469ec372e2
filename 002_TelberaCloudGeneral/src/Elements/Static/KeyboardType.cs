namespace Telbera.Cloud.General.Elements.Static
{
    /// <summary>
    /// Enum KeyboardTypes
    /// </summary>
    public enum KeyboardType { Default, Numeric }
}
