/*
 * Groups a page with its view model, a navigation level and a saved scroll position, so they are
 * kept together as one record.
 */
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.ViewModels;

namespace Telbera.MobileAction.Code
{
    public class TrackPageItem
    {
        public WelralinPageItem Page { get; set; }
        public CustomPageViewModel ViewModel { get; set; }
        public int NavigationLevel { get; set; }
        public double PreviousScrollPosition { get; set; }
    }
}
