using System.ComponentModel;
using Telbera.MobileAction.Android.Renderers;
using Telbera.MobileAction.Controls;
using Android.Content;
using Android.Views;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ExtendedMarkdownView), typeof(ExtendedMarkdownViewRenderer))]
namespace Telbera.MobileAction.Android.Renderers
{
    /// <summary>
    /// Custom renderer for Extended Markdown view
    /// </summary>
    public class ExtendedMarkdownViewRenderer : WebViewRenderer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedMarkdownViewRenderer"/> class.
        /// </summary>
        /// <param name="context">Application context</param>
        public ExtendedMarkdownViewRenderer(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// When the element is changed, set the text scale       
        /// </summary>
        /// <param name="e">Argument</param>
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            // The scale is applied after the base sets up the native WebView, because Control is
            // null before that.
            base.OnElementChanged(e);
            this.SetTextScale();
        }
        /// <summary>
        /// When the element property is changed, set the text scale       
        /// </summary>
        /// <param name="sender">Heandler of the event</param>
        /// <param name="e">Argument</param>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Only a change of MarkdownScale re-applies the zoom; other properties leave it as it
            // is.
            if (e.PropertyName == ExtendedMarkdownView.MarkdownScaleProperty.PropertyName)
            {
                this.SetTextScale();
            }
        }
        /// <summary>
        /// Set the text scale on current web view
        /// </summary>
        private void SetTextScale()
        {
            if (this.Control != null && this.Element != null)
            {
                ExtendedMarkdownView view = (ExtendedMarkdownView)this.Element;
                // TextZoom is a percentage. For example, a MarkdownScale of 1.25 gives 125, and
                // fractions are cut off.
                this.Control.Settings.TextZoom = (int)(100 * view.MarkdownScale);
            }
        }
        /// <summary>
        /// Dispatch the touch event to parent control
        /// </summary>
        /// <param name="e">Touch argument</param>
        /// <returns>Returns the result of the base dispatch</returns>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Stops the parent from taking the touch, so the web view can scroll inside a
            // scrolling parent.
            this.Parent.RequestDisallowInterceptTouchEvent(true);
            return base.DispatchTouchEvent(e);
        }
    }
}
