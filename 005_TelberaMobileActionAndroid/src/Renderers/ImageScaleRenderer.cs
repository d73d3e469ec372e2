using Telbera.MobileAction.Android.Renderers;
using Telbera.MobileAction.Controls;
using Android.Widget;
using Xamarin.Forms.Platform.Android;

using TextAlignment = Xamarin.Forms.TextAlignment;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ImageScaleControl), typeof(ImageScaleRenderer))]
namespace Telbera.MobileAction.Android.Renderers
{
    /// <summary>
    /// Custom renderer for image scale control
    /// </summary>
    public class ImageScaleRenderer : ImageRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ImageScaleRenderer"/> class.
        /// </summary>
        /// <param name="context">Application context</param>
        public ImageScaleRenderer(global::Android.Content.Context context)
            : base(context)
        {
        }
        /// <summary>
        /// When the element is changed set the alignment
        /// </summary>
        /// <param name="e">Argument</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Image> e)
        {
            base.OnElementChanged(e);

            // The cast below needs the element to be an ImageScaleControl.
            if (this.Control != null && e.NewElement != null)
            {
                ImageScaleControl image = (ImageScaleControl)e.NewElement;
                // The image fills and centres in its parent, and the scale type then decides where
                // the scaled picture sits.
                var layoutParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent) { AlignWithParent = true };
                layoutParams.AddRule(LayoutRules.CenterInParent);
                this.Control.LayoutParameters = layoutParams;
                this.Control.SetScaleType(ToScaleTypeFlags(image.Alignment));
            }
        }
        /// <summary>
        /// Get the scale type flag with given value
        /// </summary>
        /// <param name="value">Value argumnet</param>
        /// <returns>Returns the image scale type</returns>
        private static ImageView.ScaleType ToScaleTypeFlags(TextAlignment value)
        {
            // Center maps to FitCenter and End maps to FitEnd. Start, and any other value, falls
            // back to FitStart.
            switch (value)
            {
                case TextAlignment.Center:
                    return ImageView.ScaleType.FitCenter;

                case TextAlignment.End:
                    return ImageView.ScaleType.FitEnd;

                default:
                    return ImageView.ScaleType.FitStart;
            }
        }
    }
}
