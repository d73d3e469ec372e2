using Xamarin.Forms;

namespace Telbera.MobileAction.ViewModels
{
    /// <summary>
    /// A page on the navigation stack: its view, its binding context and the scroll offset to
    /// restore when it is shown again.
    /// </summary>
    public class PageViewModel
    {
        public PageViewModel(View page, object viewModel, double scrollPosition = 0, bool avoidScroll = false)
        {
            Page = page;
            ViewModel = viewModel;
            ScrollPosition = scrollPosition;
            AvoidScroll = avoidScroll;
        }

        public View Page { get; }

        public object ViewModel { get; }

        public double ScrollPosition { get; }

        /// <summary>
        /// Keeps the scroll view where it is when the page is shown.
        /// </summary>
        public bool AvoidScroll { get; }
    }
}
