using Telbera.MobileAction.Android.Renderers;
using Android.Content;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Telbera.MobileAction.Controls.ExtendedPicker), typeof(ExtendedPickerRenderer))]
namespace Telbera.MobileAction.Android.Renderers
{
    /// <summary>
    /// Applies the NativeFontSize of ExtendedPicker to the native picker text.
    /// </summary>
    public class ExtendedPickerRenderer : PickerRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedPickerRenderer"/> class.
        /// </summary>
        /// <param name="context">Application env (context)</param>
        public ExtendedPickerRenderer(Context context)
            : base(context)
        {
        }
        /// <summary>
        /// On our element changed, event handler
        /// </summary>
        /// <param name="e">Argument</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);

            if (this.Control != null)
            {
                if (e.OldElement != null || e.NewElement != null)
                {
                    // Any other Picker is left with its default text size.
                    var element = e.NewElement as Controls.ExtendedPicker;
                    if (element != null)
                    {
                        this.Control.TextSize = element.NativeFontSize;
                    }
                }
            }
        }
    }
}
