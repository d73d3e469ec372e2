/*
 * Theme property kinds: color, image or fonts, numbered from 0.
 */
namespace Telbera.Cloud.General.Elements.Static
{
    public enum ThemePropertyAttribute
    {
        Color, Image, Fonts
    }
}
