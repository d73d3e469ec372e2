using System.ComponentModel;
using Telbera.MobileAction.Android.Renderers;
using Telbera.MobileAction.Controls;
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SelectableLabel), typeof(SelectableLabelRenderer))]
namespace Telbera.MobileAction.Android.Renderers
{
    /// <summary>
    /// Custom renderer for selectable label
    /// </summary>
    public class SelectableLabelRenderer : ViewRenderer<SelectableLabel, TextView>
    {
        /// <summary>
        /// Global vairable to hold the instance of text view
        /// </summary>
        private TextView textView;
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectableLabelRenderer"/> class.
        /// </summary>
        /// <param name="context">Application context</param>
        public SelectableLabelRenderer(Context context)
            : base(context)
        {
        }

        /// <summary>
        /// When the element is changed, Update the control properties
        /// </summary>
        /// <param name="e">Argument</param>
        protected override void OnElementChanged(ElementChangedEventArgs<SelectableLabel> e)
        {
            base.OnElementChanged(e);
            // The TextView is created only on the first call. Later element changes reuse it and
            // copy the new values into it.
            if (this.Element is SelectableLabel formsEntry)
            {
                if (this.Control == null)
                {
                    this.textView = new TextView(this.Context);
                }

                this.textView.Enabled = true;
                this.textView.Focusable = true;
                this.textView.LongClickable = true;

                // Selection must be turned on for the text to be copied with a long press.
                this.textView.SetTextIsSelectable(true);
                this.textView.Text = formsEntry.Text;
                this.textView.SetTextColor(formsEntry.TextColor.ToAndroid());
                this.textView.TextSize = (float)formsEntry.FontSize;
                // SetNativeControl is called again each time the element changes.
                this.SetNativeControl(this.textView);
            }
        }
        /// <summary>
        /// When the element property is changed, like font size, text color, and title is changed
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="e">Argument</param>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == Label.TextProperty.PropertyName)
            {
                // Empty or whitespace text is copied too, so clearing Text clears the text on
                // screen.
                if (this.Control != null && this.Element != null)
                {
                    this.textView.Text = this.Element.Text;
                }
            }
            else if (e.PropertyName == Label.TextColorProperty.PropertyName)
            {
                if (this.Control != null && this.Element != null)
                {
                    this.textView.SetTextColor(this.Element.TextColor.ToAndroid());
                }
            }
            else if (e.PropertyName == Label.FontAttributesProperty.PropertyName || e.PropertyName == Label.FontSizeProperty.PropertyName)
            {
                if (this.Control != null && this.Element != null)
                {
                    // FontSize is passed as TextView.TextSize, which Android reads in scaled
                    // pixels.
                    this.textView.TextSize = (float)this.Element.FontSize;
                }
            }
        }
    }
}
