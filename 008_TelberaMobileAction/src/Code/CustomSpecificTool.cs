namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// A tool type's own settings that the common tool item carries.
    /// </summary>
    public class CustomSpecificTool
    {
        public string ToolName { get; set; }
    }
}
