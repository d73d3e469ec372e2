/*
 * Builds the app's theme from a theme XML definition string and a theme name. Each color, image
 * and the button font attribute is resolved through ThemeFunctions.SetPropertyValue and stored on
 * the shared static themes object. For each of these, the matching BaseApplication.Instance value
 * is passed as the fourth argument. That object is then handed to
 * Application.Instance.CurrentReources, and most of its values are copied under string keys into a
 * new Xamarin.Forms ResourceDictionary, which is returned. BaseApplication.Instance and
 * Application.Instance are both dereferenced on every call, so both must exist before it runs.
 */
using Telbera.Common.Code;
using Telbera.MobileAction.Extensions;
using Telbera.MobileAction.Models;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// Holds no per-call state of its own: the static themes property below is the only storage,
    /// and AdjustTheme fills it and then reads it back to build the dictionary.
    /// </summary>
    internal class AdjustThemes
    {
        /// <summary>
        /// Works in two passes over the same set of names. First it writes every property of themes
        /// from SetPropertyValue. Then it reads those properties back into a fresh
        /// ResourceDictionary. Theme.ToString() throws NullReferenceException when Theme is null,
        /// so a null name fails before any property changes. A second call with another theme name
        /// overwrites the same fields and returns a new dictionary rather than extending the
        /// earlier one.
        /// </summary>
        public static ResourceDictionary AdjustTheme(string ThemeXMLDefinitions, string Theme)
        {
            //Adjust the Themes to the issued XML file
            themes.SelectedTheme = Theme.ToString();
            themes.PageBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "PageBackgroundColor", BaseApplication.Instance.PageBackgroundColor);
            themes.TextEditorBorder = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "TextEditorBorder", BaseApplication.Instance.TextEditorBorder);
            themes.HeaderBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "HeaderBackgroundColor", BaseApplication.Instance.HeaderBackgroundColor);
            themes.FooterBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "FooterBackgroundColor", BaseApplication.Instance.FooterBackgroundColor);
            themes.FooterButtonBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "FooterButtonBackgroundColor", BaseApplication.Instance.FooterButtonBackgroundColor);
            themes.FooterButtonTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "FooterButtonTextColor", BaseApplication.Instance.FooterButtonTextColor);
            themes.FooterTopLine = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "FooterTopLine", BaseApplication.Instance.FooterTopLine);
            themes.ButtonBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "ButtonBackgroundColor", BaseApplication.Instance.ButtonBackgroundColor);
            themes.DisabledButtonBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "DisabledButtonBackgroundColor", BaseApplication.Instance.DisabledButtonBackgroundColor);
            themes.DisabledButtonBorderColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "DisabledButtonBorderColor", BaseApplication.Instance.DisabledButtonBorderColor);
            themes.ButtonTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "ButtonTextColor", BaseApplication.Instance.ButtonTextColor);
            themes.DisabledButtonTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "DisabledButtonTextColor", BaseApplication.Instance.DisabledButtonTextColor);
            themes.ButtonBorderColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "ButtonBorderColor", BaseApplication.Instance.ButtonBorderColor);
            themes.LabelTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "LabelTextColor", BaseApplication.Instance.LabelTextColor);
            themes.TextBoxBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "TextBoxBackgroundColor", BaseApplication.Instance.TextBoxBackgroundColor);
            themes.TextBoxTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "TextBoxTextColor", BaseApplication.Instance.TextBoxTextColor);
            themes.PlaceholderTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "PlaceholderTextColor", BaseApplication.Instance.PlaceholderTextColor);
            themes.CheckBoxBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "CheckBoxBackgroundColor", BaseApplication.Instance.CheckBoxBackgroundColor);
            themes.ActionButtonBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "ActionButtonBackgroundColor", BaseApplication.Instance.ActionButtonBackgroundColor);
            themes.CounterTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "CounterTextColor", BaseApplication.Instance.CounterTextColor);
            themes.LoadingTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "LoadingTextColor", BaseApplication.Instance.LoadingTextColor);
            themes.MenuItemTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "MenuItemTextColor", BaseApplication.Instance.MenuItemTextColor);
            themes.MenuItemBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "MenuItemBackgroundColor", BaseApplication.Instance.MenuItemBackgroundColor);
            themes.MenuSeparatorColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "MenuSeparatorColor", BaseApplication.Instance.MenuSeparatorColor);
            themes.LineColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "LineColor", BaseApplication.Instance.LineColor);
            themes.TitleTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "TitleTextColor", BaseApplication.Instance.TitleTextColor);
            themes.MainColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "MainColor", BaseApplication.Instance.MainColor);
            themes.PageTitleColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "PageTitleColor", BaseApplication.Instance.PageTitleColor);
            themes.DefaultTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "DefaultTextColor", BaseApplication.Instance.DefaultTextColor);
            themes.BackgroundColor_CustomTool = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "BackgroundColor_CustomTool", BaseApplication.Instance.BackgroundColor_CustomTool);
            themes.PrivacyLinkColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "PrivacyLinkColor", BaseApplication.Instance.PrivacyLinkColor);
            // Unlike the lines above, the three cancel-button properties pass the general button
            // values from BaseApplication.Instance (ButtonBackgroundColor, ButtonBorderColor,
            // ButtonTextColor) as their fourth argument. So whatever SetPropertyValue does with
            // that argument, the cancel button draws on the ordinary button settings rather than
            // values of its own.
            themes.CancelButtonBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "CancelButtonBackgroundColor", BaseApplication.Instance.ButtonBackgroundColor);
            themes.CancelButtonBorderColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "CancelButtonBorderColor", BaseApplication.Instance.ButtonBorderColor);
            themes.CancelButtonTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "CancelButtonTextColor", BaseApplication.Instance.ButtonTextColor);
            themes.SplashScreenBackground = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "SplashScreenBackground", BaseApplication.Instance.SplashScreenBackground);
            themes.ComboBoxBackgroundColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "ComboBoxBackgroundColor", BaseApplication.Instance.ComboBoxBackgroundColor);
            themes.ComboBoxTextColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "ComboBoxTextColor", BaseApplication.Instance.ComboBoxTextColor);
            themes.RequiredFieldIndicatorColor = (Color)ThemeFunctions.SetPropertyValue<Color>(ThemeXMLDefinitions, Theme, "RequiredFieldIndicatorColor", BaseApplication.Instance.RequiredFieldIndicatorColor);
            // From here on the properties are Image values, 43 in all counting SplashScreen at the
            // end. They follow the same call pattern with SetPropertyValue<Image> and an Image
            // cast.
            themes.HeaderBackgroundPortrait = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "HeaderBackgroundPortrait", BaseApplication.Instance.HeaderBackgroundPortrait);
            themes.HeaderBackgroundLandscape = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "HeaderBackgroundLandscape", BaseApplication.Instance.HeaderBackgroundLandscape);
            themes.Icon1 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Icon1", BaseApplication.Instance.Icon1);
            themes.Icon2 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Icon2", BaseApplication.Instance.Icon2);
            themes.Icon3 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Icon3", BaseApplication.Instance.Icon3);
            themes.Icon4 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Icon4", BaseApplication.Instance.Icon4);
            themes.Logo = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Logo", BaseApplication.Instance.Logo);
            themes.ExpanderExpanded = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "ExpanderExpanded", BaseApplication.Instance.ExpanderExpanded);
            themes.ExpanderCollapsed = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "ExpanderCollapsed", BaseApplication.Instance.ExpanderCollapsed);
            themes.LogoAlternate = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "LogoAlternate", BaseApplication.Instance.LogoAlternate);
            themes.About = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "About", BaseApplication.Instance.About);
            themes.Settings = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Settings", BaseApplication.Instance.Settings);
            themes.Cancel = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Cancel", BaseApplication.Instance.Cancel);
            themes.IconSearch = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "IconSearch", BaseApplication.Instance.IconSearch);
            themes.IconRadioChecked = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "IconRadioChecked", BaseApplication.Instance.IconRadioChecked);
            themes.IconRadioUnchecked = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "IconRadioUnchecked", BaseApplication.Instance.IconRadioUnchecked);
            themes.IconCheckBoxChecked = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "IconCheckBoxChecked", BaseApplication.Instance.IconCheckBoxChecked);
            themes.IconCheckBoxUnchecked = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "IconCheckBoxUnchecked", BaseApplication.Instance.IconCheckBoxUnchecked);
            themes.IconEmail = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "IconEmail", BaseApplication.Instance.IconEmail);
            themes.IconCall = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "IconCall", BaseApplication.Instance.IconCall);
            themes.Remove = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Remove", BaseApplication.Instance.Remove);
            themes.Folder = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Folder", BaseApplication.Instance.Folder);
            themes.CloudDisconnected = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "CloudDisconnected", BaseApplication.Instance.CloudDisconnected);
            themes.CloudConnected = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "CloudConnected", BaseApplication.Instance.CloudConnected);
            themes.Menu = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Menu", BaseApplication.Instance.Menu);
            themes.Refresh = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Refresh", BaseApplication.Instance.Refresh);
            themes.Help = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Help", BaseApplication.Instance.Help);
            themes.Add = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Add", BaseApplication.Instance.Add);
            themes.Approve = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Approve", BaseApplication.Instance.Approve);
            themes.HeaderBack = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "HeaderBack", BaseApplication.Instance.HeaderBack);
            themes.IconClose = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "IconClose", BaseApplication.Instance.IconClose);
            themes.ElementMark = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "ElementMark", BaseApplication.Instance.ElementMark);
            themes.ListDetails = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "ListDetails", BaseApplication.Instance.ListDetails);
            themes.BackgroundCircle = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "BackgroundCircle", BaseApplication.Instance.BackgroundCircle);
            themes.Gps = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Gps", BaseApplication.Instance.Gps);
            // The file-type icon names are passed exactly as they appear in the property names,
            // including the digits, so SetPropertyValue receives the same text that becomes the
            // resource key later.
            themes.Pdf9632 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Pdf9632", BaseApplication.Instance.Pdf9632);
            themes.Xlsx9632 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Xlsx9632", BaseApplication.Instance.Xlsx9632);
            themes.Pst9632 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Pst9632", BaseApplication.Instance.Pst9632);
            themes.Pptx962 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Pptx962", BaseApplication.Instance.Pptx962);
            themes.Docx9632 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Docx9632", BaseApplication.Instance.Docx9632);
            themes.Jpg9632 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Jpg9632", BaseApplication.Instance.Jpg9632);
            themes.Undefined9632 = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "Undefined9632", BaseApplication.Instance.Undefined9632);
            // ButtonFontAttributes is the only property that is neither a Color nor an Image. It
            // goes through SetPropertyValue<FontAttributes> and is cast to the Xamarin.Forms
            // FontAttributes enum.
            themes.ButtonFontAttributes = (FontAttributes)ThemeFunctions.SetPropertyValue<FontAttributes>(ThemeXMLDefinitions, Theme, "ButtonFontAttributes", BaseApplication.Instance.ButtonFontAttributes);
            // SplashScreen is resolved last, after ButtonFontAttributes, but the order of these
            // assignments does not matter. Each one reads only the XML, the theme name and
            // BaseApplication.Instance, never another themes property.
            themes.SplashScreen = (Image)ThemeFunctions.SetPropertyValue<Image>(ThemeXMLDefinitions, Theme, "SplashScreen", BaseApplication.Instance.SplashScreen);

            //Save the final Themes to a resource dictionary.
            Application.Instance.CurrentReources = themes;
            // A new dictionary is created on every call, so keys from an earlier call can never
            // collide with these. Within one call each key is added once, and
            // ResourceDictionary.Add rejects a key that is already present. Any new entry
            // therefore needs a key not used elsewhere in this list.
            ResourceDictionary output = new ResourceDictionary();
            // The selected theme name is stored twice, under "Theme" and under "SelectedTheme".
            // Both keys hold the same string, so code looking up either one gets the name passed
            // in.
            output.Add("Theme", themes.SelectedTheme);
            output.Add("SelectedTheme", themes.SelectedTheme);
            // Keys are the same strings as the property names and as the names passed to
            // SetPropertyValue. Renaming a theme property therefore means changing the property,
            // the SetPropertyValue string and this key together.
            output.Add("PageBackgroundColor", themes.PageBackgroundColor);
            output.Add("TextEditorBorder", themes.TextEditorBorder);
            output.Add("HeaderBackgroundColor", themes.HeaderBackgroundColor);
            output.Add("FooterBackgroundColor", themes.FooterBackgroundColor);
            output.Add("FooterButtonBackgroundColor", themes.FooterButtonBackgroundColor);
            output.Add("FooterButtonTextColor", themes.FooterButtonTextColor);
            output.Add("FooterTopLine", themes.FooterTopLine);
            output.Add("ButtonBackgroundColor", themes.ButtonBackgroundColor);
            output.Add("DisabledButtonBackgroundColor", themes.DisabledButtonBackgroundColor);
            output.Add("DisabledButtonBorderColor", themes.DisabledButtonBorderColor);
            output.Add("ButtonTextColor", themes.ButtonTextColor);
            output.Add("DisabledButtonTextColor", themes.DisabledButtonTextColor);
            output.Add("ButtonBorderColor", themes.ButtonBorderColor);
            output.Add("LabelTextColor", themes.LabelTextColor);
            output.Add("TextBoxBackgroundColor", themes.TextBoxBackgroundColor);
            output.Add("TextBoxTextColor", themes.TextBoxTextColor);
            output.Add("PlaceholderTextColor", themes.PlaceholderTextColor);
            output.Add("CheckBoxBackgroundColor", themes.CheckBoxBackgroundColor);
            output.Add("ActionButtonBackgroundColor", themes.ActionButtonBackgroundColor);
            output.Add("CounterTextColor", themes.CounterTextColor);
            output.Add("LoadingTextColor", themes.LoadingTextColor);
            output.Add("MenuItemTextColor", themes.MenuItemTextColor);
            output.Add("MenuItemBackgroundColor", themes.MenuItemBackgroundColor);
            output.Add("MenuSeparatorColor", themes.MenuSeparatorColor);
            output.Add("LineColor", themes.LineColor);
            output.Add("TitleTextColor", themes.TitleTextColor);
            output.Add("MainColor", themes.MainColor);
            output.Add("PageTitleColor", themes.PageTitleColor);
            output.Add("DefaultTextColor", themes.DefaultTextColor);
            output.Add("BackgroundColor_CustomTool", themes.BackgroundColor_CustomTool);
            output.Add("PrivacyLinkColor", themes.PrivacyLinkColor);
            // ButtonFontAttributes is placed among the colors here, though it was resolved near
            // the end above. Order of Add calls has no effect on lookups by key.
            output.Add("ButtonFontAttributes", themes.ButtonFontAttributes);
            output.Add("HeaderBackgroundPortrait", themes.HeaderBackgroundPortrait);
            output.Add("HeaderBackgroundLandscape", themes.HeaderBackgroundLandscape);
            // Only Icon3 of the numbered icons is added. Icon1, Icon2, Icon4, About, Settings and
            // BackgroundCircle are set on themes above but get no key in this dictionary. They
            // reach other code only through themes or CurrentReources, not through the returned
            // resources.
            output.Add("Icon3", themes.Icon3);
            output.Add("Logo", themes.Logo);
            output.Add("ExpanderExpanded", themes.ExpanderExpanded);
            output.Add("ExpanderCollapsed", themes.ExpanderCollapsed);
            output.Add("LogoAlternate", themes.LogoAlternate);
            output.Add("Cancel", themes.Cancel);
            output.Add("IconSearch", themes.IconSearch);
            output.Add("IconRadioChecked", themes.IconRadioChecked);
            output.Add("IconRadioUnchecked", themes.IconRadioUnchecked);
            output.Add("IconCheckBoxChecked", themes.IconCheckBoxChecked);
            output.Add("IconCheckBoxUnchecked", themes.IconCheckBoxUnchecked);
            output.Add("IconEmail", themes.IconEmail);
            output.Add("IconCall", themes.IconCall);
            output.Add("Remove", themes.Remove);
            output.Add("Folder", themes.Folder);
            output.Add("CloudDisconnected", themes.CloudDisconnected);
            output.Add("CloudConnected", themes.CloudConnected);
            output.Add("Menu", themes.Menu);
            output.Add("Refresh", themes.Refresh);
            output.Add("Help", themes.Help);
            output.Add("Add", themes.Add);
            output.Add("Approve", themes.Approve);
            output.Add("HeaderBack", themes.HeaderBack);
            output.Add("IconClose", themes.IconClose);
            output.Add("ElementMark", themes.ElementMark);
            output.Add("ListDetails", themes.ListDetails);
            // Gps is added here, while BackgroundCircle, which sits between ListDetails and Gps in
            // the assignments, is skipped.
            output.Add("Gps", themes.Gps);
            // Screens look these file-type icons up by the exact key string written here, which
            // matches the property name.
            output.Add("Pdf9632", themes.Pdf9632);
            output.Add("Xlsx9632", themes.Xlsx9632);
            output.Add("Pst9632", themes.Pst9632);
            output.Add("Pptx962", themes.Pptx962);
            output.Add("Docx9632", themes.Docx9632);
            output.Add("Jpg9632", themes.Jpg9632);
            output.Add("Undefined9632", themes.Undefined9632);
            output.Add("SplashScreen", themes.SplashScreen);
            // The cancel-button colors, splash background, combo box colors and required-field
            // color are added after the images rather than next to the other colors. They still
            // get their own keys, and their values are the ones resolved above with the general
            // button fallbacks.
            output.Add("CancelButtonBackgroundColor", themes.CancelButtonBackgroundColor);
            output.Add("CancelButtonBorderColor", themes.CancelButtonBorderColor);
            output.Add("CancelButtonTextColor", themes.CancelButtonTextColor);
            output.Add("SplashScreenBackground", themes.SplashScreenBackground);
            output.Add("ComboBoxTextColor", themes.ComboBoxTextColor);
            output.Add("ComboBoxBackgroundColor", themes.ComboBoxBackgroundColor);
            // With RequiredFieldIndicatorColor the dictionary holds 78 entries. That is 82
            // resolved properties, minus the 6 that get no key, plus the "Theme" and
            // "SelectedTheme" name entries. Every Color and ButtonFontAttributes value resolved
            // above appears here.
            output.Add("RequiredFieldIndicatorColor", themes.RequiredFieldIndicatorColor);

            // The returned dictionary holds only the values from this call. The same values also
            // remain on themes and on Application.Instance.CurrentReources until the next call
            // overwrites them.
            return output;
        }

        /// <summary>
        /// A single Themes instance is created when the class is first used and then shared by
        /// every call to AdjustTheme. Each call reassigns every property listed above on it rather
        /// than starting from a new object. The setter is public, so other code can swap in a
        /// different instance, and the next AdjustTheme call will then fill and publish that one
        /// instead.
        /// </summary>
        public static Themes themes { get; set; } = new Themes();

    }
}
