/*
 * Page hosting a ZXing camera reader set to look for every barcode format, one code at a time,
 * with harder decoding and auto rotation. It relays the reader's detections and the cancel button
 * to its own events.
 */
using Telbera.Common.Code;
using ZXing.Net.Maui;

namespace Telbera.MobileAction.CustomControls;

public partial class BarcodeReaderView : ContentPage
{
    public BarcodeReaderView()
    {
        InitializeComponent();

        barcodeReaderView.Options = new BarcodeReaderOptions
        {
            Formats = BarcodeFormats.All,
            AutoRotate = true,
            Multiple = false,
            TryHarder = true
        };
    }

    public void OnBarcodeDetected(object sender, BarcodeDetectionEventArgs e)
        => BarcodeDetected?.Invoke(sender, e);

    public void OnCancelled(object sender, EventArgs e)
    {
        CancelButtonTapped?.Invoke(sender, e);
    }

    public event EventHandler CancelButtonTapped;
    /// <summary>
    /// Raised with the reader's BarcodeDetectionEventArgs passed as plain EventArgs, so subscribers
    /// must cast to read the results.
    /// </summary>
    public event EventHandler BarcodeDetected;

    public void SetBarcodeDetection(bool isDetecting) => barcodeReaderView.IsDetecting = isDetecting;
}
