namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    /// <summary>
    /// Local tool definition
    /// </summary>
    /// <remarks>For logic to process Local tools see the LocalToolLogic class</remarks>
    public class AddoOrderByTool : IAddoTool
    {
        public string ToolName { get; set; } = string.Empty;
       /// <summary>
       /// Stays empty rather than null when unset, so string calls on it do not throw.
       /// </summary>
       public string ListOfItems { get; set; } = string.Empty;
        public int ToolHeight { get; set; } = 100;
        public int ToolWidth { get; set; } = 100;
        public bool Visibility { get; set; } = true;
    }
}
