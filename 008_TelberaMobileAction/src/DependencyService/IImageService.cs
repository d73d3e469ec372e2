/*
 * Contract for resizing an image held as bytes by a scale factor.
 */
namespace Telbera.MobileAction.DependencyService;

public interface IImageService
{
    byte[] ResizeImage(byte[] imageData, double scale);
}
