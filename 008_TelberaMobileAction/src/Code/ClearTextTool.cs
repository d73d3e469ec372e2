namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// What a button does to a tool after its action: clear it, or clear it and set its default.
    /// </summary>
    public enum ClearTextType
    {
        Clear,
        ClearAndSetDefault
    }

    /// <summary>
    /// A tool that a button clears after its action (ToolName^ActionType in the button's settings).
    /// </summary>
    public class ClearTextTool
    {
        public string ToolName { get; set; }

        public ClearTextType ActionType { get; set; }
    }
}
