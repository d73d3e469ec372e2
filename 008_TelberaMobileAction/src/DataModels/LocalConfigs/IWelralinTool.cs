/*
 * Exposes a tool's name and visibility; IComboBox declares both again without inheriting this
 * interface.
 */
namespace Telbera.MobileAction.DataModels.LocalConfigs
{
    public interface IWelralinTool
    {
        string ToolName { get; set; }
        bool Visibility { get; set; }
    }
}
