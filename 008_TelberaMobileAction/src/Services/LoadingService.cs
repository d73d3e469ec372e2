/*
 * Keeps at most one of its loading popups on the Mopups stack for the whole app. A single-slot
 * semaphore serialises Show, Close and Dispose, so each of them checks and replaces the shared
 * currentPopup without racing another call. Show replaces any popup still on the stack and returns
 * the service itself, so disposing the result closes the popup.
 */
using Telbera.MobileAction.Common_Features;
using Mopups.Interfaces;

namespace Telbera.MobileAction.Services
{
    public sealed class LoadingService : ILoadingService, IDisposable
    {
        private readonly IPopupNavigation navigation;
        private LoadingPopup currentPopup;
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(1, 1);

        private static readonly Lazy<LoadingService> lazyInstance =
            new Lazy<LoadingService>(() => new LoadingService());

        public static LoadingService Instance => lazyInstance.Value;

        private LoadingService()
        {
            navigation = Mopups.Services.MopupService.Instance;
        }

        public async Task<IDisposable> Show(string message)
        {
            await semaphore.WaitAsync();
            try
            {
                // The stack check skips removal when the popup was already popped elsewhere, so
                // RemovePageAsync is never asked to remove a page that is absent.
                if (currentPopup != null && navigation.PopupStack.Contains(currentPopup))
                {
                    await navigation.RemovePageAsync(currentPopup);
                    currentPopup = null;
                }

                var loadingPopup = new LoadingPopup { Message = message };
                currentPopup = loadingPopup;
                await navigation.PushAsync(loadingPopup);
            }
            finally
            {
                semaphore.Release();
            }

            // Returning this lets callers write using (await Show(...)) and have Dispose remove
            // the popup.
            return this;
        }

        public async Task<IDisposable> Close()
        {
            await semaphore.WaitAsync();
            try
            {
                if (currentPopup != null && navigation.PopupStack.Contains(currentPopup))
                {
                    await navigation.RemovePageAsync(currentPopup);
                    currentPopup = null;
                }
            }
            finally
            {
                semaphore.Release();
            }

            return this;
        }

        /// <summary>
        /// Dispose is async void, so callers cannot await the removal. It runs the same guarded
        /// removal as Close.
        /// </summary>
        public async void Dispose()
        {
            await semaphore.WaitAsync();
            try
            {
                if (currentPopup != null && navigation.PopupStack.Contains(currentPopup))
                {
                    await navigation.RemovePageAsync(currentPopup);
                    currentPopup = null;
                }
            }
            finally
            {
                semaphore.Release();
            }
        }
    }
}
