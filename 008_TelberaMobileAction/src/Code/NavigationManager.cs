/*
 * Keeps in-app navigation in a singleton that is created by Init before use. A stack saves each
 * page's content, binding context and scroll offset before another page replaces it, and a
 * tracked-page list records app pages with the stack depth at which they were opened.
 * CurrentPageChanged is raised with the view model to show when pages open or close. Back,
 * jump-to-existing and reset operations pop the stack and trim the tracked list together, then
 * restore the header, footer, title and scroll from the newest tracked entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.Common.Models;
using Telbera.MobileAction.DataModels.LocalConfigs;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Properties;
using Telbera.MobileAction.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Telbera.MobileAction.Code
{
    public class NavigationManager
    {
        public static NavigationManager Instance { get; protected set; }

        public MainViewModel MainViewModel { get; set; }
        protected Stack<PageViewModel> NavigationViews { get; set; } = new Stack<PageViewModel>();
        /// <summary>
        /// Each entry's NavigationLevel is the stack depth when it was tracked, so after the
        /// following OpenPage the entry sits at Count - 1.
        /// </summary>
        protected ThreadSafeList<TrackPageItem> TrackPageList { get; set; } = new ThreadSafeList<TrackPageItem>();

        public bool IsRootLevel => NavigationViews.Count == 0;

        public event EventHandler<PageViewModel> CurrentPageChanged;

        public static void Init(MainViewModel mainViewModel)
        {
            Instance = new NavigationManager
            {
                MainViewModel = mainViewModel
            };
        }

        public void TrackPageItem(WelralinPageItem page, CustomPageViewModel viewModel)
        {
            if (page != null)
            {
                // This throws if the main content's parent is not a ScrollView. The stored offset
                // belongs to the page being left, and SetPageDesign scrolls back to it on return.
                var scroll = (ScrollView)MainViewModel.Page.MainContent.Parent;
                TrackPageList.Add(new TrackPageItem
                {
                    Page = page,
                    ViewModel = viewModel,
                    NavigationLevel = NavigationViews.Count,
                    PreviousScrollPosition = scroll.ScrollY
                });
            }
        }
        /// <summary>
        /// Returns false when there is no target page, when the page was never tracked, or when a
        /// fresh page is requested. Otherwise it goes back one level at a time. For example, with
        /// tracked levels 0, 1 and 2 and a target at level 0, it calls NavigateBack twice and stops
        /// when the newest entry is level 0.
        /// </summary>
        public async Task<bool> ReturnToExsitingPage(NextPage nextPage, bool refreshAccessPage)
        {
            var result = true;
            if (nextPage?.Page != null)
            {
                var page = nextPage.Page;
                var existingTrackPageItem = TrackPageList.Safe().LastOrDefault(i => i.Page.AddoPageId == page.AddoPageId);

                if (existingTrackPageItem != null && !nextPage.IsFreshPage)
                {
                    var lastTrackPageItem = TrackPageList.Safe().LastOrDefault();

                    while (lastTrackPageItem != null && lastTrackPageItem.NavigationLevel != existingTrackPageItem.NavigationLevel)
                    {
                        if (refreshAccessPage)
                        {
                            // The existing page's view model is refreshed on every step of the
                            // loop, not only once.
                            await existingTrackPageItem.ViewModel.RefreshSamePage();
                        }
                        NavigateBack();
                        lastTrackPageItem = TrackPageList.Safe().LastOrDefault();
                    }
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Returns 0 when nothing is tracked.
        /// </summary>
        public double GetPreviousPageScrollPosition()
        {
            var trackPageItem = TrackPageList.Safe().LastOrDefault();
            return trackPageItem?.PreviousScrollPosition ?? 0;
        }

        public async Task OpenModalPage(Page page)
        {
            await MainViewModel.Page.Navigation.PushModalAsync(page);
        }
        /// <summary>
        /// Returns whether a modal was open and has been popped.
        /// </summary>
        public async Task<bool> CloseModalPage()
        {
            var modalClosed = MainViewModel.Page.Navigation.ModalStack.Count > 0;
            if (modalClosed)
            {
                await MainViewModel.Page.Navigation.PopModalAsync();
            }
            return modalClosed;
        }

        public void OpenPage(View page, bool scrollToTop = true)
        {
            try
            {
                var rootPage = MainViewModel.Page;
                var scroll = (ScrollView)rootPage.MainContent.Parent;
                // The current content, binding context and scroll offset are pushed before the new
                // page is announced, so ClosePage can restore them later.
                var view = new PageViewModel(rootPage.MainContent, rootPage.BaseViewModel, scroll.ScrollY, scrollToTop);
                NavigationViews.Push(view);

                var newPage = new PageViewModel(page, page.BindingContext, 0, false);
                if (newPage != null)
                {
                    OnCurrentPageChanged(newPage);
                }

                CrashesService.TrackInfo(null, null, null, MainViewModel.HeaderViewModel.PageTitle);
            }
            catch (Exception ex)
            {
                // Failures are logged and shown as an alert; the alert is not awaited.
                CrashesService.TrackInfo(ex);

                MainViewModel.Page.DisplayAlert(ex.Message, Resources.FrontPageError, Resources.Cancel);
            }
        }


        private void ClosePage()
        {
            // Pop throws on an empty stack; NavigateBack calls this only after checking
            // IsRootLevel.
            var view = NavigationViews.Pop();
            if (view != null)
            {
                OnCurrentPageChanged(view);
            }
        }

        /// <summary>
        /// Returns false only when no modal is open and the stack is already at the root.
        /// </summary>
        public bool NavigateBack()
        {
            var isSuccess = true;
            var lastTrackPageItem = TrackPageList.Safe().LastOrDefault();
            // The newest tracked entry is dropped only if it belongs to the level being closed. It
            // is still passed to SetPageDesign so that its stored scroll offset is restored.
            if (lastTrackPageItem != null && lastTrackPageItem.NavigationLevel == NavigationViews.Count - 1)
            {
                TrackPageList.Remove(lastTrackPageItem);
            }
            // Starts the async close without waiting on it. An open modal is closed instead of a
            // stacked page, one level per call.
            var isModalClosed = MainViewModel.Page.Navigation.ModalStack.Count > 0;
            if (isModalClosed)
            {
                _ = CloseModalPage();
            }
            if (!isModalClosed)
            {
                if (!IsRootLevel)
                {
                    ClosePage();
                }
                else
                {
                    isSuccess = false;
                }
            }
            SetPageDesign(lastTrackPageItem);
            return isSuccess;
        }

        /// <summary>
        /// The title, footer and page-cache flag come from the newest remaining tracked entry. The
        /// scroll offset comes from the entry that was just left, and true is passed to ScrollTo
        /// only on iOS.
        /// </summary>
        private void SetPageDesign(TrackPageItem trackPageItem)
        {
            MainViewModel.HeaderViewModel.IsSelectAll = false;
            if (IsRootLevel)
            {
                MainViewModel.HeaderViewModel.PageTitleAlignment = MainViewModel.HeaderViewModel.ParentPageTitleAlignment;
            }

            if (TrackPageList.Count <= 0)
            {
                MainViewModel.IsFooterVisible = false;
            }
            else
            {
                MainViewModel.IsFooterVisible = TrackPageList.Safe().Last()?.ViewModel.IsFooterVisible ?? false;
                MainViewModel.HeaderViewModel.PageTitle = TrackPageList.Safe().Last()?.ViewModel.AppBase.PageTitle ?? string.Empty;
                MainViewModel.HeaderViewModel.PageTitle = QuickAccess.GetTranslatedText(MainViewModel.HeaderViewModel.PageTitle);
                MainViewModel.Page.ScrollTo(trackPageItem?.PreviousScrollPosition ?? 0, Device.RuntimePlatform == Device.iOS);
                if (TrackPageList?.Safe().Last()?.ViewModel?.AppBase?.PageCache != null)
                {
                    TrackPageList.Safe().Last().ViewModel.AppBase.PageCache.CacheOn = false;
                }
            }
        }

        /// <summary>
        /// The last popped entry is the bottom of the stack, which holds the content shown before
        /// any page was opened, so that root content is announced.
        /// </summary>
        public void GotoFirstPage(bool gotoParentApp = false)
        {
            PageViewModel view = null;
            for (var index = NavigationViews.Count; index > 0; index--)
            {
                view = NavigationViews.Pop();
            }
            TrackPageList.Clear();
            MainViewModel.IsFooterVisible = false;
            MainViewModel.Page.RefreshableViewModel?.RefreshItems();
            if (view != null)
            {
                OnCurrentPageChanged(view);
            }
            // When the root page has a ParentId, a back-button press is also sent unless
            // gotoParentApp is set.
            if (MainViewModel.Page.ParentId != null && !gotoParentApp)
            {
                MainViewModel.Page.SendBackButtonPressed();
            }
        }

        /// <summary>
        /// Pops down to one saved entry. The last popped entry is the content that was shown at
        /// level 1. For example, with four saved entries three are popped and the second from the
        /// bottom is announced. With one entry or none, nothing is popped and no event is raised.
        /// </summary>
        public void GotoAppPage()
        {
            PageViewModel view = null;
            for (var index = NavigationViews.Count; index > 1; index--)
            {
                view = NavigationViews.Pop();
            }

            // Only the first tracked entry is kept, and the header and footer are restored from
            // it.
            if (TrackPageList?.Count > 0)
            {
                var item = TrackPageList.Safe().First();
                TrackPageList.Clear();
                TrackPageList.Add(item);
                this.SetPageDesign(item);
            }
            
            if (view != null)
            {
                OnCurrentPageChanged(view);
            }
        }

        protected void OnCurrentPageChanged(PageViewModel pageViewModel)
        {
            this.CurrentPageChanged?.Invoke(this, pageViewModel);
        }
    }
}
