/*
 * Holds the app's theme values as settable properties, each starting from its own default, on the
 * object that the app's views reach through the static Instance and through
 * IThemeViewModel.Application. Constructing the object registers it as Instance. A derived
 * application then replaces any properties it needs. The colours come from hex text, the font
 * weight from an enum, and the images are empty Image objects. Nothing here reads the values back
 * or reacts to a change, so a change shows only where a view reads the property again or is bound
 * to it.
 */
using Xamarin.Forms;

namespace Telbera.Common.Code
{
    /// <summary>
    /// The app's default theme: the values a theme falls back to for each entry it leaves out.
    /// The images hold no source, so the app's own image of that name is shown. The app's
    /// application object derives from this class, and the last one made is the Instance.
    /// </summary>
    public class BaseApplication
    {
        /// <summary>
        /// The base constructor runs before a derived class's constructor body. So Instance already
        /// points at the new object while it still holds only these defaults, and anything that
        /// reads the theme during that time sees the defaults rather than the derived values.
        /// </summary>
        public BaseApplication()
        {
            // Each construction overwrites Instance. If two application objects are made, the
            // second one wins and the first is no longer reachable through Instance. Before any
            // object is made, Instance is null.
            Instance = this;
        }

        /// <summary>
        /// The setter is protected, so only this class and its derived classes can point Instance
        /// at another object.
        /// </summary>
        public static BaseApplication Instance { get; protected set; }

        #region Colors
        /// <summary>
        /// Each colour is parsed once, when the object is built, by Color.FromHex from a '#'
        /// followed by six hex digits. With no alpha digits the colour is fully opaque.
        /// </summary>
        public Color PageBackgroundColor { get; set; } = Color.FromHex("#FFFFFF");
        public Color TextEditorBorder { get; set; } = Color.FromHex("#BFBFBF");
        /// <summary>
        /// Eight entries start from the same "#2B579A" text: HeaderBackgroundColor,
        /// FooterButtonBackgroundColor, ButtonBackgroundColor, ButtonBorderColor,
        /// ActionButtonBackgroundColor, LoadingTextColor, MainColor and PrivacyLinkColor. Each
        /// property still holds its own value, so setting MainColor, for example, leaves the other
        /// seven unchanged.
        /// </summary>
        public Color HeaderBackgroundColor { get; set; } = Color.FromHex("#2B579A");
        public Color FooterBackgroundColor { get; set; } = Color.FromHex("#F2F2F2");
        public Color FooterButtonBackgroundColor { get; set; } = Color.FromHex("#2B579A");
        public Color FooterButtonTextColor { get; set; } = Color.FromHex("#FFFFFF");
        public Color FooterTopLine { get; set; } = Color.FromHex("#BFBFBF");
        public Color ButtonBackgroundColor { get; set; } = Color.FromHex("#2B579A");
        public Color DisabledButtonBackgroundColor { get; set; } = Color.FromHex("#D9D9D9");
        public Color DisabledButtonBorderColor { get; set; } = Color.FromHex("#BFBFBF");
        public Color ButtonTextColor { get; set; } = Color.FromHex("#FFFFFF");
        public Color DisabledButtonTextColor { get; set; } = Color.FromHex("#808080");
        public Color ButtonBorderColor { get; set; } = Color.FromHex("#2B579A");
        public Color LabelTextColor { get; set; } = Color.FromHex("#222222");
        public Color TextBoxBackgroundColor { get; set; } = Color.FromHex("#FFFFFF");
        public Color TextBoxTextColor { get; set; } = Color.FromHex("#000000");
        public Color PlaceholderTextColor { get; set; } = Color.FromHex("#999999");
        public Color CheckBoxBackgroundColor { get; set; } = Color.FromHex("#FFFFFF");
        public Color ActionButtonBackgroundColor { get; set; } = Color.FromHex("#2B579A");
        public Color CounterTextColor { get; set; } = Color.FromHex("#666666");
        public Color LoadingTextColor { get; set; } = Color.FromHex("#2B579A");
        public Color MenuItemTextColor { get; set; } = Color.FromHex("#222222");
        public Color MenuItemBackgroundColor { get; set; } = Color.FromHex("#FFFFFF");
        public Color MenuSeparatorColor { get; set; } = Color.FromHex("#E0E0E0");
        public Color LineColor { get; set; } = Color.FromHex("#E0E0E0");
        public Color TitleTextColor { get; set; } = Color.FromHex("#FFFFFF");
        public Color MainColor { get; set; } = Color.FromHex("#2B579A");
        public Color PageTitleColor { get; set; } = Color.FromHex("#FFFFFF");
        public Color DefaultTextColor { get; set; } = Color.FromHex("#000000");
        public Color BackgroundColor_CustomTool { get; set; } = Color.FromHex("#FFFFFF");
        public Color PrivacyLinkColor { get; set; } = Color.FromHex("#2B579A");
        public Color SplashScreenBackground { get; set; } = Color.FromHex("#FFFFFF");
        public Color ComboBoxBackgroundColor { get; set; } = Color.FromHex("#FFFFFF");
        public Color ComboBoxTextColor { get; set; } = Color.FromHex("#222222");
        public Color RequiredFieldIndicatorColor { get; set; } = Color.FromHex("#C00000");
        #endregion

        /// <summary>
        /// Buttons default to bold text. A derived theme can set FontAttributes.None or Italic in
        /// its place.
        /// </summary>
        public FontAttributes ButtonFontAttributes { get; set; } = FontAttributes.Bold;

        #region Images
        /// <summary>
        /// Each image property is given its own new Image with no Source set. Reading one therefore
        /// never gives null unless a caller stores null. The objects are not shared, so setting a
        /// Source on one changes only that property.
        /// </summary>
        public Image HeaderBackgroundPortrait { get; set; } = new Image();
        public Image HeaderBackgroundLandscape { get; set; } = new Image();
        public Image Icon1 { get; set; } = new Image();
        public Image Icon2 { get; set; } = new Image();
        public Image Icon3 { get; set; } = new Image();
        public Image Icon4 { get; set; } = new Image();
        public Image Logo { get; set; } = new Image();
        public Image ExpanderExpanded { get; set; } = new Image();
        public Image ExpanderCollapsed { get; set; } = new Image();
        public Image LogoAlternate { get; set; } = new Image();
        public Image About { get; set; } = new Image();
        public Image Settings { get; set; } = new Image();
        public Image Cancel { get; set; } = new Image();
        public Image IconSearch { get; set; } = new Image();
        public Image IconRadioChecked { get; set; } = new Image();
        public Image IconRadioUnchecked { get; set; } = new Image();
        public Image IconCheckBoxChecked { get; set; } = new Image();
        public Image IconCheckBoxUnchecked { get; set; } = new Image();
        public Image IconEmail { get; set; } = new Image();
        public Image IconCall { get; set; } = new Image();
        public Image Remove { get; set; } = new Image();
        public Image Folder { get; set; } = new Image();
        public Image CloudDisconnected { get; set; } = new Image();
        public Image CloudConnected { get; set; } = new Image();
        public Image Menu { get; set; } = new Image();
        public Image Refresh { get; set; } = new Image();
        public Image Help { get; set; } = new Image();
        public Image Add { get; set; } = new Image();
        public Image Approve { get; set; } = new Image();
        public Image HeaderBack { get; set; } = new Image();
        public Image IconClose { get; set; } = new Image();
        public Image ElementMark { get; set; } = new Image();
        public Image ListDetails { get; set; } = new Image();
        public Image BackgroundCircle { get; set; } = new Image();
        public Image Gps { get; set; } = new Image();
        /// <summary>
        /// The file-type images below follow the same pattern as the rest. Each is an independent
        /// empty Image until a derived theme assigns one.
        /// </summary>
        public Image Pdf9632 { get; set; } = new Image();
        public Image Xlsx9632 { get; set; } = new Image();
        public Image Pst9632 { get; set; } = new Image();
        public Image Pptx962 { get; set; } = new Image();
        public Image Docx9632 { get; set; } = new Image();
        public Image Jpg9632 { get; set; } = new Image();
        public Image Undefined9632 { get; set; } = new Image();
        public Image SplashScreen { get; set; } = new Image();
        #endregion
    }
}
