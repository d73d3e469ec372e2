/*
 * Scales an encoded image by a factor and re-encodes it as JPEG at 0.8 quality; for example, a
 * 1000x500 image at scale 0.5 becomes 500x250.
 */
using Telbera.MobileAction.DependencyService;
using CoreGraphics;
using Foundation;
using UIKit;

namespace Telbera.MobileAction.Platforms.iOS.Services
{
    public class ImageService : IImageService
    {
        public byte[] ResizeImage(byte[] imageData, double scale)
        {
            // Both images are disposed once the JPEG bytes have been copied out.
            using (UIImage oldImage = new UIImage(NSData.FromArray(imageData)))
            {
                double newWidth = (double)oldImage.Size.Width * scale;
                double newHeight = (double)oldImage.Size.Height * scale;
                using (UIImage newImage = oldImage.Scale(new CGSize(newWidth, newHeight)))
                {
                    return newImage.AsJPEG(0.8f).ToArray();
                }
            }
        }
    }
}
