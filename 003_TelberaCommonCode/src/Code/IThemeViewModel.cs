namespace Telbera.Common.Code
{
    /// <summary>
    /// A binding context whose views read the theme from the application object.
    /// </summary>
    public interface IThemeViewModel
    {
        BaseApplication Application { get; }
    }
}
