/*
 * Members every tool exposes: a settable name and visibility flag.
 */
namespace Telbera.Cloud.General.Elements.Tools
{
    public interface IAddoTool
    {
        string ToolName { get; set; }
        bool Visibility { get; set; }
    }
}
