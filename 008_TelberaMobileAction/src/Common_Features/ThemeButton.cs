/*
 * Button whose border, font attributes, text and background come from dynamic resource keys, so
 * they update when those entries change; border width 1 and corner radius 8 are fixed.
 */
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    public class ThemeButton : Button
    {
        public ThemeButton()
        {
            SetDynamicResource(BorderColorProperty, "ButtonBorderColor");
            BorderWidth = 1;
            CornerRadius = 8;
            SetDynamicResource(FontAttributesProperty, "ButtonFontAttributes");
            SetDynamicResource(TextColorProperty, "ButtonTextColor");
            SetDynamicResource(BackgroundColorProperty, "ButtonBackgroundColor");
        }
    }

}
