/*
 * Creates one IImageService on first access and reuses it afterwards; the factory always returns
 * the iOS implementation.
 */
using Telbera.MobileAction.DependencyService;

namespace Telbera.MobileAction.Code;

public static class ImageService
{
    private static IImageService _instance;
    public static IImageService Instance => _instance ?? (_instance = GetNativeImageService());

    private static IImageService GetNativeImageService()
    {
        return new Platforms.iOS.Services.ImageService();
    }
}
