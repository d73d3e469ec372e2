namespace Telbera.Cloud.General.Elements.Static
{

    /// <summary>
    /// Enum Alignment
    /// </summary>
    public enum Alignment {Left, Center, Right}
}
