// Stands in for SignaturePad.Forms' SignaturePadView: no touch screen is on this machine, so the
// signature is an image file that the device hands in (ImagePath), not ink drawn on the pad.
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    /// <summary>
    /// The image formats a signature can be read in.
    /// </summary>
    public enum SignatureImageFormat
    {
        Png
    }

    /// <summary>
    /// A pad the user signs on; its signature is read back as an image.
    /// </summary>
    public class SignaturePadView : ContentView
    {
        public static readonly BindableProperty StrokeColorProperty =
            BindableProperty.Create(nameof(StrokeColor), typeof(Color), typeof(SignaturePadView), Color.Black);

        public static readonly BindableProperty ImagePathProperty =
            BindableProperty.Create(nameof(ImagePath), typeof(string), typeof(SignaturePadView));

        public Color StrokeColor
        {
            get => (Color)GetValue(StrokeColorProperty);
            set => SetValue(StrokeColorProperty, value);
        }

        /// <summary>
        /// The image file of the signature given on this pad; null while the pad is blank.
        /// </summary>
        public string ImagePath
        {
            get => (string)GetValue(ImagePathProperty);
            set => SetValue(ImagePathProperty, value);
        }

        /// <summary>
        /// The signature image as given, or null when the pad is blank.
        /// </summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, bool shouldCrop = true, bool keepAspectRatio = true)
        {
            Stream stream = string.IsNullOrEmpty(ImagePath) ? null : new MemoryStream(File.ReadAllBytes(ImagePath));
            return Task.FromResult(stream);
        }

        public void Clear() => ImagePath = null;
    }
}
