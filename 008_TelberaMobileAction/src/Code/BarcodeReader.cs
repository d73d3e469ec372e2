using System.Linq;
using System.Threading.Tasks;
using Telbera.MobileAction.DependencyService;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;

namespace Telbera.MobileAction.Code
{
    public static class BarcodeReader
    {
        /// <summary>
        /// Shows the scanner page and returns the first code it reads, or null when the page is
        /// closed first.
        /// </summary>
        public static async Task<string> OpenBarcodeReader(this IFileService fileService)
        {
            var scannerPage = new ZXingScannerPage();
            var read = new TaskCompletionSource<string>();
            scannerPage.OnScanResult += result => read.TrySetResult(result?.Text);
            scannerPage.Disappearing += (sender, args) => read.TrySetResult(null);

            var navigation = Xamarin.Forms.Application.Current.MainPage.Navigation;
            await navigation.PushModalAsync(scannerPage);
            var code = await read.Task;
            if (navigation.ModalStack.Contains(scannerPage))
            {
                await navigation.PopModalAsync();
            }

            return code;
        }
    }
}
