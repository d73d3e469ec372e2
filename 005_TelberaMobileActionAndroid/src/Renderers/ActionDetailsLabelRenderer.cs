using System;
using Telbera.MobileAction.Android.Renderers;
using Telbera.MobileAction.Controls;
using Android.Content;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using View = Android.Views.View;

[assembly: Xamarin.Forms.ExportRenderer(typeof(ActionDetailsLabel), typeof(ActionDetailsLabelRenderer))]
namespace Telbera.MobileAction.Android.Renderers
{
    /// <summary>
    /// Custom renderer for Action details label
    /// </summary>
    public class ActionDetailsLabelRenderer : ViewRenderer<ActionDetailsLabel, View>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ActionDetailsLabelRenderer"/> class.
        /// </summary>
        /// <param name="context">Application context</param>
        public ActionDetailsLabelRenderer(Context context)
            : base(context)
        {
        }
        /// <summary>
        /// Create native control for the view
        /// </summary>
        /// <returns>Native view object</returns>
        protected override View CreateNativeControl()
        {
            return new View(this.Context);
        }
        /// <summary>
        /// When the element is changed, set the native control and attach the command handlers
        /// </summary>
        /// <param name="e">Changed element argument</param>
        protected override void OnElementChanged(ElementChangedEventArgs<ActionDetailsLabel> e)
        {
            base.OnElementChanged(e);
            // Native control and handlers are set only when there was no earlier element, so reuse
            // does not attach duplicate handlers.
            if (e.OldElement == null)
            {
                this.SetNativeControl(this.CreateNativeControl());
                this.Control.Clickable = true;
                this.Control.Click += (sender, args) =>
                {
                    // The command state is checked on every click. A null command or a false
                    // CanExecute does nothing.
                    if (this.Element.Command != null && this.Element.Command.CanExecute(this.Element.CommandParameter))
                    {
                        this.Element.Command.Execute(this.Element.CommandParameter);
                    }
                };
                this.Control.LongClickable = true;
                // A long press goes to LongCommand with LongCommandParameter and is checked the
                // same way.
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
