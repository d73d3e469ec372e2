using System.ComponentModel;
using Telbera.MobileAction.Android.Renderers;
using Telbera.MobileAction.Code;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Button), typeof(ThemeButtonRenderer))]
namespace Telbera.MobileAction.Android.Renderers
{
    /// <summary>
    /// Custo renderer for the theme button
    /// </summary>
    public class ThemeButtonRenderer : ButtonRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThemeButtonRenderer"/> class.
        /// </summary>
        /// <param name="context">Application context</param>
        public ThemeButtonRenderer(Context context)
            : base(context)
        {
        }
        private Drawable enabledBackground;
        private ColorStateList enabledTextColors;
        private GradientDrawable disabledDrawable;
        /// <summary>
        /// Re-draws the button control, when the button is disabled
        /// </summary>
        private void RedrawButton()
        {
            // Only the disabled state is drawn here. An enabled button gets back whatever the base
            // renderer drew.
            if (this.Control != null && this.Element != null)
            {
                if (!this.Element.IsEnabled)
                {
                    if (this.disabledDrawable == null || this.Control.Background != this.disabledDrawable)
                    {
                        this.enabledBackground = this.Control.Background;
                        this.enabledTextColors = this.Control.TextColors;
                    }
                    var disabledColor = Application.Instance.CurrentReources.DisabledButtonBackgroundColor.ToAndroid().ToArgb();
                    // Both gradient stops use the same colour, so the fill is solid.
                    var accentedDisabledDrawable = new GradientDrawable(
                        GradientDrawable.Orientation.TopBottom,
                        new[]
                            {
                                disabledColor,
                                disabledColor
                            });
                    // BorderWidth is cut to whole pixels before it is used as the stroke width.
                    accentedDisabledDrawable.SetStroke((int)this.Element.BorderWidth, Application.Instance.CurrentReources.DisabledButtonBorderColor.ToAndroid());
                    this.Control.SetTextColor(Application.Instance.CurrentReources.DisabledButtonTextColor.ToAndroid());
                    accentedDisabledDrawable.SetCornerRadius(this.Element.CornerRadius);
                    this.Control.SetBackground(accentedDisabledDrawable);
                    this.disabledDrawable = accentedDisabledDrawable;
                }
                else if (this.disabledDrawable != null)
                {
                    if (this.Control.Background == this.disabledDrawable)
                    {
                        this.Control.SetBackground(this.enabledBackground);
                    }
                    if (this.enabledTextColors != null)
                    {
                        this.Control.SetTextColor(this.enabledTextColors);
                    }
                    this.disabledDrawable = null;
                }
            }
        }
        /// <summary>
        /// On our element is changed, redraws the button
        /// </summary>
        /// <param name="e">Argument</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Button> e)
        {
            base.OnElementChanged(e);
            this.RedrawButton();
        }
        /// <summary>
        /// On the element property is changed, if the button enabled / colors changed, re-draw the button
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument</param>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // A change in background or border colour repaints the disabled look, so those colours
            // never override it while the button is off.
            if (e.PropertyName == Xamarin.Forms.Button.BackgroundColorProperty.PropertyName ||
                e.PropertyName == Xamarin.Forms.Button.IsEnabledProperty.PropertyName ||
                e.PropertyName == Xamarin.Forms.Button.BorderColorProperty.PropertyName)
            {
                this.RedrawButton();
            }
        }
    }
}
