namespace Telbera.MobileAction.ViewModels
{
    /// <summary>
    /// A page's view model whose items the header's refresh button reloads and the back button
    /// rebinds.
    /// </summary>
    public interface IRefreshableViewModel
    {
        void RefreshItems();

        void RebindItems();
    }
}
