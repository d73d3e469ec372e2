/*
 * Turns image names into Xamarin.Forms ImageSource values for code and XAML. GetImageSource first
 * looks, by reflection, for a property of that name on Themes, read from the current application's
 * resources. If none is found, it falls back to a PNG embedded under this assembly's DefaultTheme
 * folder. The two markup extensions pass their Source straight to it.
 */
using Telbera.Common.Code;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Properties;
using System;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Telbera.MobileAction.Extensions
{
    public static class ImageFunctions
    {
        private static string xmldetails = string.Empty;

        /// <summary>
        /// useTheme is ignored, so the path always points into the DefaultTheme embedded images.
        /// Example: "a.png" becomes "Telbera.MobileAction.Images.DefaultTheme.a.png".
        /// </summary>
        public static string GetResourceImagePath(this string imagePath, bool useTheme = false)
        {
            if (!String.IsNullOrEmpty(imagePath))
            {
                return string.Format("Telbera.MobileAction.Images.DefaultTheme.{0}", imagePath);
            }
            return null;
        }

        /// <summary>
        /// istheme is not used; a null or empty name yields null.
        /// </summary>
        public static ImageSource GetResourceImageSource(this string imagePath, bool istheme = false)
        {
            var path = imagePath.GetResourceImagePath();
            if(!String.IsNullOrEmpty(path))
                return ImageSource.FromResource(path, typeof(ImageFunctions));
            return null;

        }

        public static ImageSource GetImageSource(this string imageDesc)
        {
            // An unknown property name, a missing application instance or a value that is not an
            // Image all leave themeResource null.
            var themeResource = typeof(Themes).GetRuntimeProperty(imageDesc)?.GetValue(Code.Application.Instance?.CurrentReources) as Xamarin.Forms.Image;
            // Example: "Logo" becomes "logo.png", while "Icon.PNG" already contains .png
            // case-insensitively and is kept as written.
            var imageName = imageDesc.ToLower().Contains(".png") ? imageDesc : imageDesc.ToLower() + ".png";
            return themeResource?.Source ?? imageName.GetResourceImageSource();
        }
    }


    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public virtual object ProvideValue(IServiceProvider serviceProvider)
        {
            return ImageFunctions.GetImageSource(Source);
        }
    }

    [ContentProperty(nameof(Source))]
    public class ThemeImageResourceExtension : ImageResourceExtension
    {
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return ImageFunctions.GetImageSource(Source);
        }
    }
}
