// Stand-in for ZXing.Net.Mobile.Forms' ZXingScannerPage, which is not served: this machine has no
// camera, so the page shows an entry where the console device types the code the camera reads.
using System;
using Xamarin.Forms;
using ZXing;

namespace ZXing.Net.Mobile.Forms
{
    /// <summary>
    /// A page that reads the codes put in front of its camera.
    /// </summary>
    public class ZXingScannerPage : ContentPage
    {
        readonly Entry camera = new Entry { Placeholder = "code in front of the camera" };

        public ZXingScannerPage()
        {
            camera.TextChanged += (sender, args) => Read(args.NewTextValue);
            Content = camera;
        }

        /// <summary>
        /// Raised with each code read.
        /// </summary>
        public event Action<Result> OnScanResult;

        /// <summary>
        /// The console gives the code's text alone, so the result names no format.
        /// </summary>
        void Read(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            OnScanResult?.Invoke(new Result(text, null, Array.Empty<ResultPoint>(), default(BarcodeFormat)));
        }
    }
}
