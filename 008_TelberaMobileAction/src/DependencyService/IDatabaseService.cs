namespace Telbera.MobileAction.DependencyService
{
    /// <summary>
    /// Platform provider of the local SQLite database's storage.
    /// </summary>
    public interface IDatabaseService
    {
    }
}
