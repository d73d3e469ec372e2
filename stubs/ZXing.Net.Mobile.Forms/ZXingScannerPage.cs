// Stand-in for ZXing.Net.Mobile.Forms' ZXingScannerPage, which is not served: this machine has no
// camera, so the page shows an entry where the console device types the code the camera reads.
using System;
using Xamarin.Forms;
using ZXing;

namespace ZXing.Net.Mobile.Forms
{
    /// <summary>
    /// A page that reads codes while it is shown, under the default overlay.
    /// </summary>
    public class ZXingScannerPage : ContentPage
    {
        readonly Entry camera = new Entry { Placeholder = "code in front of the camera" };

        public ZXingScannerPage()
        {
            var overlay = new ZXingDefaultOverlay();
            overlay.FlashButton.Clicked += (sender, args) => IsScanningWithTorch = !IsScanningWithTorch;
            camera.TextChanged += (sender, args) => Read(args.NewTextValue);
            Overlay = overlay;
            Content = new Grid { Children = { camera, overlay } };
        }

        /// <summary>
        /// Raised with each code read while scanning and analysing; analysing then pauses until it is
        /// turned on again.
        /// </summary>
        public event Action<Result> OnScanResult;

        public View Overlay { get; }

        public bool IsScanning { get; set; }

        public bool IsAnalyzing { get; set; } = true;

        public bool IsScanningWithTorch { get; set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
        }

        protected override void OnDisappearing()
        {
            IsScanning = false;
            base.OnDisappearing();
        }

        /// <summary>
        /// The console gives the code's text alone, so the result names no format.
        /// </summary>
        void Read(string text)
        {
            if (string.IsNullOrEmpty(text) || !IsScanning || !IsAnalyzing)
            {
                return;
            }
            IsAnalyzing = false;
            OnScanResult?.Invoke(new Result(text, null, Array.Empty<ResultPoint>(), default(BarcodeFormat)));
        }
    }
}
