using Telbera.MobileAction.Android.Renderers;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Controls;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(MenuListItem), typeof(MenuItemGradientRenderer))]
namespace Telbera.MobileAction.Android.Renderers
{
    /// <summary>
    /// Custom rendererf for menu item gradient
    /// </summary>
    public class MenuItemGradientRenderer : VisualElementRenderer<MenuListItem>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MenuItemGradientRenderer"/> class.
        /// </summary>
        /// <param name="context">Application context</param>
        public MenuItemGradientRenderer(Context context)
            : base(context)
        {
        }
        /// <summary>
        /// When it's attached to window, set the background of current control
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // The background is applied each time the view is attached to a window, using the
            // current theme's menu item colour. A theme change shows only after the view attaches
            // again.
            this.Background = new ColorDrawable(Application.Instance.CurrentReources.MenuItemBackgroundColor.ToAndroid());
        }
    }
}
