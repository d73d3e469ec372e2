namespace Telbera.Common.Controls
{
    /// <summary>
    /// The name the pages use for <see cref="ExtendedCustomSearchBar"/>.
    /// </summary>
    public class ExtendedSearchBar : ExtendedCustomSearchBar
    {
    }
}
