namespace Telbera.MobileAction.Common_Features
{
    public class ThemeButton : Button
    {
        public ThemeButton()
        {
            // Dynamic resources follow theme changes at runtime; the fixed border and corner
            // values do not.
            SetDynamicResource(BorderColorProperty, "ButtonBorderColor");
            BorderWidth = 1;
            CornerRadius = 8;
            SetDynamicResource(FontAttributesProperty, "ButtonFontAttributes");
            SetDynamicResource(TextColorProperty, "ButtonTextColor");
            SetDynamicResource(BackgroundColorProperty, "ButtonBackgroundColor");
            // Disabling auto-scaling keeps text size independent of the system font setting.
            FontAutoScalingEnabled = false;
        }
    }

}
