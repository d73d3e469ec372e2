using Telbera.Common.Controls;
using Telbera.MobileAction.Android.Renderers;
using Android.Content;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

[assembly: Xamarin.Forms.ExportRenderer(typeof(FileButton), typeof(FileButtonRenderer))]
namespace Telbera.MobileAction.Android.Renderers
{
    /// <summary>
    /// Custom renderer for File Button
    /// </summary>
    public class FileButtonRenderer : ViewRenderer<ImageButton, View>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FileButtonRenderer"/> class.
        /// </summary>
        /// <param name="context">Application context</param>
        public FileButtonRenderer(Context context)
            : base(context)
        {
        }
        /// <summary>
        /// Create native control for file button
        /// </summary>
        /// <returns>Native control</returns>
        protected override View CreateNativeControl()
        {
            return new View(this.Context);
        }
        /// <summary>
        /// When the element changed, Create a native control and add click event handlers
        /// </summary>
        /// <param name="e">Element changed argument</param>
        protected override void OnElementChanged(ElementChangedEventArgs<ImageButton> e)
        {
            base.OnElementChanged(e);
            // The native view and its handlers are created only the first time an element is
            // attached, so the handlers are never added twice.
            if (e.OldElement == null)
            {
                this.SetNativeControl(this.CreateNativeControl());
                this.Control.Clickable = true;
                this.Control.Click += (sender, args) =>
                {
                    // The command is read at click time, so later changes to Command are picked
                    // up. A command whose CanExecute is false is skipped.
                    if (this.Element.Command != null && this.Element.Command.CanExecute(this.Element.CommandParameter))
                    {
                        this.Element.Command.Execute(this.Element.CommandParameter);
                    }
                };
                this.Control.LongClickable = true;
                // Long click runs LongCommand on its own, with its own parameter and its own
                // CanExecute check.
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
