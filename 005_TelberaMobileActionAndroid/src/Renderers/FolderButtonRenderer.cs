using Telbera.Common.Controls;
using Telbera.MobileAction.Android.Renderers;
using Android.Content;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

[assembly: Xamarin.Forms.ExportRenderer(typeof(FolderButton), typeof(FolderButtonRenderer))]
namespace Telbera.MobileAction.Android.Renderers
{
    /// <summary>
    /// Custom renderer for folder button
    /// </summary>
    public class FolderButtonRenderer : ViewRenderer<ImageButton, View>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FolderButtonRenderer"/> class.
        /// </summary>
        /// <param name="context">Application context</param>
        public FolderButtonRenderer(Context context)
            : base(context)
        {
        }
        /// <summary>
        /// Create native control always on custom renderrer
        /// </summary>
        /// <returns>Native view instance</returns>
        protected override View CreateNativeControl()
        {
            return new View(this.Context);
        }
        /// <summary>
        /// When the element is changed, Set the native control and attach event handlers
        /// </summary>
        /// <param name="e">Argument</param>
        protected override void OnElementChanged(ElementChangedEventArgs<ImageButton> e)
        {
            base.OnElementChanged(e);
            // The native view and its handlers are created only on the first element attachment,
            // so click handlers are not stacked.
            if (e.OldElement == null)
            {
                this.SetNativeControl(this.CreateNativeControl());
                this.Control.Clickable = true;
                this.Control.Click += (sender, args) =>
                {
                    // Command and parameter are read at click time. Nothing runs when the command
                    // is null or CanExecute returns false.
                    if (this.Element.Command != null && this.Element.Command.CanExecute(this.Element.CommandParameter))
                    {
                        this.Element.Command.Execute(this.Element.CommandParameter);
                    }
                };
                this.Control.LongClickable = true;
                // A long click is handled apart from a click, through LongCommand and
                // LongCommandParameter.
                this.Control.LongClick += (sender, args) =>
                {
                    if (this.Element.LongCommand != null && this.Element.LongCommand.CanExecute(this.Element.LongCommandParameter))
                    {
                        this.Element.LongCommand.Execute(this.Element.LongCommandParameter);
                    }
                };
            }
        }
    }
}
