/*
 * Holds one theme's colors, a button font setting and image views as bindable properties. Each
 * setter stores the value and then calls OnPropertyChanged from NotificationObject with that
 * property's name, so bound views can refresh. Nothing here fills in values or links properties to
 * one another. SelectedTheme and ST are plain values, and every color, font and image must be
 * assigned by the caller.
 */
using Telbera.Common.Code;
using Xamarin.Forms;

namespace Telbera.MobileAction.Models
{
    /// <summary>
    /// OnPropertyChanged is inherited from NotificationObject. Every setter below calls it after
    /// storing the field, so a handler that reads the property back sees the new value.
    /// </summary>
    public class Themes : NotificationObject
    {
        #region Fields

        /// <summary>
        /// Backs SelectedTheme. It has no initializer, so bindings read null until the first
        /// assignment.
        /// </summary>
        private string _selectedTheme;
        /// <summary>
        /// Backs ST. As an int field it starts at 0 until set.
        /// </summary>
        private int _st;

        /// <summary>
        /// Color fields have no initializers here. Each keeps its default value until its property
        /// is assigned, and each backs the property with the matching name.
        /// </summary>
        private Color _pageBackgroundColor;
        private Color _textEditorBorder;

        private Color _headerBackgroundColor;

        private Color _footerBackgroundColor;
        private Color _footerButtonBackgroundColor;
        private Color _footerButtonTextColor;
        private Color _footerTopLine;

        private Color _buttonBackgroundColor;
        private Color _disabledButtonBackgroundColor;
        private Color _disabledButtonBorderColor;
        private Color _buttonTextColor;
        private Color _disabledButtonTextColor;
        private Color _buttonBorderColor;

        private Color _labelTextColor;

        private Color _textBoxBackgroundColor;
        private Color _textBoxTextColor;
        private Color _placeholderTextColor;

        private Color _checkBoxColor;

        private Color _actionButtonBackgroundColor;

        private Color _counterTextColor;
        private Color _loadingTextColor;

        private Color _menuItemTextColor;
        private Color _menuItemBackgroundColor;
        private Color _menuSeparatorColor;

        private Color _lineColor;
        private Color _titleTextColor;
        private Color _mainColor;
        private Color _pageTitleColor;
        private Color _defaultTextColor;
        private Color _backgroundColor_CustomTool;

        private Color _cancelButtonBackgroundColor;
        private Color _privacyLinkColor;
        private Color _cancelButtonBorderColor;
        private Color _cancelButtonTextColor;

        private Color _splashScreenBackground;

        private Color _comboBoxBackgroundColor;
        private Color _comboBoxTextColor;

        private Color _requiredFieldIndicatorColor;

        private Color _checkBoxBackgroundColor;

        /// <summary>
        /// Starts as FontAttributes.None, the enum's zero value, so ButtonFontAttributes reads None
        /// until it is set.
        /// </summary>
        private FontAttributes _buttonFontAttributes;

        /// <summary>
        /// Image fields hold Xamarin.Forms Image views, not ImageSource values, and stay null until
        /// assigned.
        /// </summary>
        private Image _headerBackgroundPortrait;
        private Image _headerBackgroundLandscape;
        private Image _icon1;
        private Image _icon2;
        private Image _icon3;
        private Image _icon4;
        private Image _logo;
        /// <summary>
        /// Backs SplashScreen, even though the field name uses a lowercase s.
        /// </summary>
        private Image _splashscreen;
        private Image _expanderExpanded;
        private Image _expanderCollapsed;
        private Image _logoAlternate;
        private Image _about;
        /// <summary>
        /// Backs Settings, not a property named Setting.
        /// </summary>
        private Image _setting;
        private Image _cancel;
        private Image _iconSearch;
        private Image _iconRadioChecked;
        private Image _iconRadioUnchecked;
        private Image _iconCheckBoxChecked;
        private Image _iconCheckBoxUnchecked;
        private Image _iconEmail;
        private Image _iconCall;
        private Image _remove;
        private Image _folder;
        private Image _cloudDisconnected;
        private Image _cloudConnected;
        private Image _menu;
        /// <summary>
        /// Backs Refresh. The _icon suffix is not part of the property name.
        /// </summary>
        private Image _refresh_icon;
        private Image _help;
        private Image _add;
        private Image _approve;
        private Image _headerBack;
        private Image _iconClose;
        private Image _elementMark;
        private Image _listDetails;
        private Image _backgroundCircle;
        private Image _gps;
        private Image _pdf9632;
        private Image _xlsx9632;
        private Image _pst9632;
        private Image _pptx962;
        private Image _docx9632;
        private Image _jpg9632;
        private Image _undefined9632; //empty image
        #endregion

        #region Properties

        /// <summary>
        /// Stores the name only. Nothing in this class reacts to it, so changing the theme means
        /// assigning each color and image below as well.
        /// </summary>
        public string SelectedTheme
        {
            get => _selectedTheme;
            set
            {
                _selectedTheme = value;
                OnPropertyChanged(nameof(SelectedTheme));
            }
        }

        /// <summary>
        /// Plain int with change notification under the name ST. The setter has no range check, so
        /// any int, including a negative one, is stored.
        /// </summary>
        public int ST
        {
            get => _st;
            set
            {
                _st = value;
                OnPropertyChanged(nameof(ST));
            }
        }

        /// <summary>
        /// Very light grey
        /// </summary>
        public Color PageBackgroundColor
        {
            // Getters return the stored Color struct by value. Color is immutable, so altering a
            // shade means assigning a new one, e.g. PageBackgroundColor =
            // PageBackgroundColor.WithLuminosity(0.95), which runs the setter and notifies.
            get => _pageBackgroundColor;
            set
            {
                _pageBackgroundColor = value;
                // The setter does not compare old and new values, so assigning the same color
                // still raises a notification and bound views re-read it.
                OnPropertyChanged(nameof(PageBackgroundColor));
            }
        }

        /// <summary>
        /// Border color with the same store-then-notify setter. Nothing here links it to
        /// TextBoxBackgroundColor or TextBoxTextColor.
        /// </summary>
        public Color TextEditorBorder
        {
            get => _textEditorBorder;
            set
            {
                _textEditorBorder = value;
                // nameof keeps the notified name equal to the property name, so a XAML binding on
                // TextEditorBorder stays matched if the property is renamed through refactoring.
                OnPropertyChanged(nameof(TextEditorBorder));
            }
        }

        /// <summary>
        /// pure white
        /// </summary>
        public Color HeaderBackgroundColor
        {
            // Header, footer and footer button colors are separate values. Setting
            // HeaderBackgroundColor leaves the footer colors as they were.
            get => _headerBackgroundColor;
            set
            {
                _headerBackgroundColor = value;
                OnPropertyChanged(nameof(HeaderBackgroundColor));
            }
        }

        /// <summary>
        /// pure white
        /// </summary>
        public Color FooterBackgroundColor
        {
            get => _footerBackgroundColor;
            set
            {
                _footerBackgroundColor = value;
                OnPropertyChanged(nameof(FooterBackgroundColor));
            }
        }

        /// <summary>
        /// pure white
        /// </summary>
        public Color FooterButtonBackgroundColor
        {
            get => _footerButtonBackgroundColor;
            set
            {
                _footerButtonBackgroundColor = value;
                OnPropertyChanged(nameof(FooterButtonBackgroundColor));
            }
        }

        /// <summary>
        /// pure white
        /// </summary>
        public Color FooterButtonTextColor
        {
            get => _footerButtonTextColor;
            set
            {
                _footerButtonTextColor = value;
                OnPropertyChanged(nameof(FooterButtonTextColor));
            }
        }

        /// <summary>
        /// pure white
        /// </summary>
        public Color FooterTopLine
        {
            get => _footerTopLine;
            set
            {
                _footerTopLine = value;
                // FooterTopLine is a Color, not a line view; only the color value is stored and
                // notified.
                OnPropertyChanged(nameof(FooterTopLine));
            }
        }

        /// <summary>
        /// purple main
        /// </summary>
        public Color ButtonBackgroundColor
        {
            // Enabled and disabled button colors are independent properties. Nothing here derives
            // the disabled shade from this one, so both sets must be assigned.
            get => _buttonBackgroundColor;
            set
            {
                _buttonBackgroundColor = value;
                OnPropertyChanged(nameof(ButtonBackgroundColor));
            }
        }

        /// <summary>
        /// darker purple
        /// </summary>
        public Color DisabledButtonBackgroundColor
        {
            get => _disabledButtonBackgroundColor;
            set
            {
                // Only DisabledButtonBackgroundColor is notified here. A view bound to both
                // enabled and disabled colors gets one notification per property set.
                _disabledButtonBackgroundColor = value;
                OnPropertyChanged(nameof(DisabledButtonBackgroundColor));
            }
        }
        /// <summary>
        /// darker purple
        /// </summary>
        public Color DisabledButtonBorderColor
        {
            get => _disabledButtonBorderColor;
            set
            {
                // Disabled border, background and text colors are notified separately, with one
                // event per assignment.
                _disabledButtonBorderColor = value;
                OnPropertyChanged(nameof(DisabledButtonBorderColor));
            }
        }

        /// <summary>
        /// White
        /// </summary>
        public Color ButtonTextColor
        {
            get => _buttonTextColor;
            set
            {
                _buttonTextColor = value;
                OnPropertyChanged(nameof(ButtonTextColor));
            }
        }
        /// <summary>
        /// Light Grey
        /// </summary>
        public Color DisabledButtonTextColor
        {
            get => _disabledButtonTextColor;
            set
            {
                _disabledButtonTextColor = value;
                OnPropertyChanged(nameof(DisabledButtonTextColor));
            }
        }

        /// <summary>
        /// Same as Background
        /// </summary>
        public Color ButtonBorderColor
        {
            // Code does not tie this to ButtonBackgroundColor. Setting the background leaves the
            // border unchanged, so the two must be assigned together to stay equal.
            get => _buttonBorderColor;
            set
            {
                _buttonBorderColor = value;
                OnPropertyChanged(nameof(ButtonBorderColor));
            }
        }

        /// <summary>
        /// Dark grey
        /// </summary>
        public Color LabelTextColor
        {
            get => _labelTextColor;
            set
            {
                // Label, text box and placeholder colors each notify only under their own name, so
                // one assignment refreshes only the bindings on that property.
                _labelTextColor = value;
                OnPropertyChanged(nameof(LabelTextColor));
            }
        }

        /// <summary>
        /// White
        /// </summary>
        public Color TextBoxBackgroundColor
        {
            get => _textBoxBackgroundColor;
            set
            {
                _textBoxBackgroundColor = value;
                OnPropertyChanged(nameof(TextBoxBackgroundColor));
            }
        }

        /// <summary>
        /// Dark Grey
        /// </summary>
        public Color TextBoxTextColor
        {
            get => _textBoxTextColor;
            set
            {
                _textBoxTextColor = value;
                OnPropertyChanged(nameof(TextBoxTextColor));
            }
        }

        /// <summary>
        /// light grey
        /// </summary>
        public Color PlaceholderTextColor
        {
            get => _placeholderTextColor;
            set
            {
                // PlaceholderTextColor is independent of TextBoxTextColor; setting one leaves the
                // other unchanged.
                _placeholderTextColor = value;
                OnPropertyChanged(nameof(PlaceholderTextColor));
            }
        }

        /// <summary>
        /// Formatted differently, but it has the same store-then-notify setter as the other colors.
        /// </summary>
        public Color CheckBoxBackgroundColor
        {
            get => _checkBoxBackgroundColor;
            set {
                _checkBoxBackgroundColor = value;
                OnPropertyChanged(nameof(CheckBoxBackgroundColor));
            }
        }

        /// <summary>
        /// purple
        /// </summary>
        public Color ActionButtonBackgroundColor
        {
            get => _actionButtonBackgroundColor;
            set
            {
                // ActionButtonBackgroundColor is separate from ButtonBackgroundColor; changing one
                // does not touch the other.
                _actionButtonBackgroundColor = value;
                OnPropertyChanged(nameof(ActionButtonBackgroundColor));
            }
        }

        /// <summary>
        /// dark purple
        /// </summary>
        public Color CounterTextColor
        {
            get => _counterTextColor;
            set
            {
                // Counter and loading text colors follow the same pattern: store the value, then
                // notify under the property's own name.
                _counterTextColor = value;
                OnPropertyChanged(nameof(CounterTextColor));
            }
        }

        /// <summary>
        /// purple
        /// </summary>
        public Color LoadingTextColor
        {
            get => _loadingTextColor;
            set
            {
                _loadingTextColor = value;
                OnPropertyChanged(nameof(LoadingTextColor));
            }
        }

        /// <summary>
        /// white
        /// </summary>
        public Color MenuItemTextColor
        {
            get => _menuItemTextColor;
            set
            {
                // Menu text, background and separator colors are three independent values, so a
                // new menu look means assigning all three.
                _menuItemTextColor = value;
                OnPropertyChanged(nameof(MenuItemTextColor));
            }
        }

        /// <summary>
        /// darker shade of purple
        /// </summary>
        public Color MenuItemBackgroundColor
        {
            get => _menuItemBackgroundColor;
            set
            {
                _menuItemBackgroundColor = value;
                OnPropertyChanged(nameof(MenuItemBackgroundColor));
            }
        }

        /// <summary>
        /// white
        /// </summary>
        public Color MenuSeparatorColor
        {
            get => _menuSeparatorColor;
            set
            {
                _menuSeparatorColor = value;
                OnPropertyChanged(nameof(MenuSeparatorColor));
            }
        }

        /// <summary>
        /// LineColor has no summary, but it behaves like the other color properties: no value is
        /// assigned here, old and new values are not compared, and each set raises one
        /// notification.
        /// </summary>
        public Color LineColor
        {
            get => _lineColor;
            set
            {
                _lineColor = value;
                OnPropertyChanged(nameof(LineColor));

            }
        }

        /// <summary>
        /// handles title, folder name (Open modal pages), icon1+ colors? white, and Sync status text color
        /// </summary>
        public Color TitleTextColor
        {
            get => _titleTextColor;
            set
            {
                // A single property can feed several views. One assignment here raises one
                // notification, and every binding on TitleTextColor re-reads it.
                _titleTextColor = value;
                OnPropertyChanged(nameof(TitleTextColor));

            }
        }

        /// <summary>
        /// handles the modal page headers, modal pages icons, main page bottom buttons' background (settings, help, and About_us), icon2+ colors
        /// </summary>
        public Color MainColor
        {
            get => _mainColor;
            set
            {
                // One notification reaches every binding on MainColor, so all the places bound to
                // it change together.
                _mainColor = value;
                OnPropertyChanged(nameof(MainColor));

            }
        }
        /// <summary>
        /// handles the main page Title color ("Chose Folder", "Product Knowledge",etc.)
        /// </summary>
        public Color PageTitleColor
        {
            get => _pageTitleColor;
            set
            {
                // PageTitleColor is separate from TitleTextColor; setting one leaves the other
                // unchanged.
                _pageTitleColor = value;
                OnPropertyChanged(nameof(PageTitleColor));

            }
        }

        /// <summary>
        /// handles main page text color
        /// </summary>
        public Color DefaultTextColor
        {
            get => _defaultTextColor;
            set
            {
                // No other property here uses DefaultTextColor as a fallback. Each color keeps its
                // own value.
                _defaultTextColor = value;
                OnPropertyChanged(nameof(DefaultTextColor));

            }
        }

        /// <summary>
        /// Background color with light grey texture of TileHelperPage, BackgroundThemePage and BarcodeScannerPage (Open modal pages)
        /// </summary>
        public Color BackgroundColor_CustomTool
        {
            get => _backgroundColor_CustomTool;
            set
            {
                // The underscore is part of the property name BackgroundColor_CustomTool, so
                // bindings must use the name exactly as nameof passes it.
                _backgroundColor_CustomTool = value;
                OnPropertyChanged(nameof(BackgroundColor_CustomTool));

            }
        }

        /// <summary>
        /// Privacy Policy button background (Open modal pages)
        /// </summary>
        public Color CancelButtonBackgroundColor
        {
            get => _cancelButtonBackgroundColor;
            set 
            { 
                // Cancel button background, border and text colors are three separate properties,
                // each notifying only under its own name.
                _cancelButtonBackgroundColor = value;
                OnPropertyChanged(nameof(CancelButtonBackgroundColor));
            }
        }
        /// <summary>
        /// PrivacyLink text link color, default Color.DodgerBlue
        /// </summary>
        public Color PrivacyLinkColor
        {
            get => _privacyLinkColor;
            set 
            { 
                // This class assigns no value to this property, so it reads the Color default
                // until a caller sets it.
                _privacyLinkColor = value;
                OnPropertyChanged(nameof(PrivacyLinkColor));
            }
        }
        public Color CancelButtonBorderColor
        {
            get => _cancelButtonBorderColor;
            set 
            { 
                _cancelButtonBorderColor = value;
                OnPropertyChanged(nameof(CancelButtonBorderColor));
            }
        }
        /// <summary>
        /// Color.Purple
        /// </summary>
        public Color CancelButtonTextColor
        {
            get => _cancelButtonTextColor;
            set 
            { 
                _cancelButtonTextColor = value;
                OnPropertyChanged(nameof(CancelButtonTextColor));
            }
        }

        public Color SplashScreenBackground
        {
            get => _splashScreenBackground;
            set 
            { 
                // SplashScreenBackground is a Color and SplashScreen is an Image. They are
                // separate properties and are set independently.
                _splashScreenBackground = value;
                OnPropertyChanged(nameof(SplashScreenBackground));
            }
        }

        public Color RequiredFieldIndicatorColor
        {
            // This getter has a block body, but it behaves the same as the expression-bodied
            // getters elsewhere.
            get { return _requiredFieldIndicatorColor; }
            set
            {
                _requiredFieldIndicatorColor = value;
                OnPropertyChanged(nameof(RequiredFieldIndicatorColor));
            }
        }

        public Color ComboBoxBackgroundColor
        {
            get => _comboBoxBackgroundColor;
            set
            {
                // Combo box background and text colors are independent, each with its own
                // notification.
                _comboBoxBackgroundColor = value;
                OnPropertyChanged(nameof(ComboBoxBackgroundColor));
            }
        }

        public Color ComboBoxTextColor
        {
            get => _comboBoxTextColor;
            set 
            { 
                _comboBoxTextColor = value;
                OnPropertyChanged(nameof(ComboBoxTextColor));
            }
        }

        public FontAttributes ButtonFontAttributes
        {
            // FontAttributes is a flags enum, so Bold | Italic stores both. The one-line setter
            // still stores the value before notifying.
            get { return _buttonFontAttributes; }
            set { _buttonFontAttributes = value; OnPropertyChanged(nameof(ButtonFontAttributes)); }
        }

        public Image HeaderBackgroundPortrait
        {
            // Portrait and landscape header images are two properties. Nothing here chooses
            // between them by orientation.
            get => _headerBackgroundPortrait;
            set 
            { 
                // The setter stores the Image reference itself. Later changes to that Image's own
                // properties, such as Source, raise change events on the Image, not on this theme.
                _headerBackgroundPortrait = value;
                OnPropertyChanged(nameof(HeaderBackgroundPortrait));
            }
        }
        public Image HeaderBackgroundLandscape
        {
            get => _headerBackgroundLandscape;
            set 
            { 
                _headerBackgroundLandscape = value;
                OnPropertyChanged(nameof(HeaderBackgroundLandscape));
            }
        }
        public Image Icon1
        {
            get => _icon1;
            set
            {
                // Icon1 to Icon4 are numbered slots with no link between them, and any of them can
                // be null.
                _icon1 = value;
                OnPropertyChanged(nameof(Icon1));
            }
        }

        public Image Icon2
        {
            get => _icon2;
            set
            {
                _icon2 = value;
                OnPropertyChanged(nameof(Icon2));
            }
        }

        public Image Icon3
        {
            get => _icon3;
            set
            {
                _icon3 = value;
                OnPropertyChanged(nameof(Icon3));
            }
        }

        public Image Icon4
        {
            get => _icon4;
            set
            {
                _icon4 = value;
                OnPropertyChanged(nameof(Icon4));
            }
        }

        public Image Logo
        {
            get => _logo;
            set { 
                // Logo and LogoAlternate are separate; setting Logo leaves LogoAlternate
                // unchanged.
                _logo = value;
                OnPropertyChanged(nameof(Logo));

            }
        }

        public Image SplashScreen
        {
            get => _splashscreen;
            set
            {
                _splashscreen = value;
                OnPropertyChanged(nameof(SplashScreen));

            }
        }

        public Image ExpanderExpanded
        {
            get => _expanderExpanded;
            set
            {
                // ExpanderExpanded and ExpanderCollapsed are a pair, but nothing here switches
                // between them. Each is assigned and read on its own.
                _expanderExpanded = value;
                OnPropertyChanged(nameof(ExpanderExpanded));
            }
        }

        public Image ExpanderCollapsed
        {
            get => _expanderCollapsed;
            set
            {
                _expanderCollapsed = value;
                OnPropertyChanged(nameof(ExpanderCollapsed));
            }
        }

        public Image LogoAlternate
        {
            get => _logoAlternate;
            set
            {
                _logoAlternate = value;
                OnPropertyChanged(nameof(LogoAlternate));

            }
        }

        public Image About
        {
            get => _about;
            set
            {
                _about = value;
                OnPropertyChanged(nameof(About));

            }
        }

        public Image Settings
        {
            get => _setting;
            set
            {
                // Notifies under Settings, which matches the property rather than the _setting
                // field, so bindings use the name Settings.
                _setting = value;
                OnPropertyChanged(nameof(Settings));

            }
        }

        public Image Cancel
        {
            get => _cancel;
            set
            {
                _cancel = value;
                OnPropertyChanged(nameof(Cancel));

            }
        }

        public Image IconSearch
        {
            get => _iconSearch;
            set
            {
                _iconSearch = value;
                OnPropertyChanged(nameof(IconSearch));
            }
        }

        public Image IconRadioChecked
        {
            get => _iconRadioChecked;
            set
            {
                // The checked and unchecked icons for radio buttons and check boxes are four
                // independent properties; none is derived from another.
                _iconRadioChecked = value;
                OnPropertyChanged(nameof(IconRadioChecked));
            }
        }

        public Image IconRadioUnchecked
        {
            get => _iconRadioUnchecked;
            set
            {
                _iconRadioUnchecked = value;
                OnPropertyChanged(nameof(IconRadioUnchecked));
            }
        }

        public Image IconCheckBoxChecked
        {
            get => _iconCheckBoxChecked;
            set
            {
                _iconCheckBoxChecked = value;
                OnPropertyChanged(nameof(IconCheckBoxChecked));
            }
        }

        public Image IconCheckBoxUnchecked
        {
            get => _iconCheckBoxUnchecked;
            set
            {
                _iconCheckBoxUnchecked = value;
                OnPropertyChanged(nameof(IconCheckBoxUnchecked));
            }
        }

        public Image IconEmail
        {
            get => _iconEmail;
            set
            {
                // IconEmail and IconCall are stored like the other images. Assigning null is
                // allowed and raises the notification the same way.
                _iconEmail = value;
                OnPropertyChanged(nameof(IconEmail));
            }
        }

        public Image IconCall
        {
            get => _iconCall;
            set
            {
                _iconCall = value;
                OnPropertyChanged(nameof(IconCall));
            }
        }

        public Image Remove
        {
            get => _remove;
            set
            {
                _remove = value;
                OnPropertyChanged(nameof(Remove));
            }
        }

        public Image Folder
        {
            get => _folder;
            set
            {
                _folder = value;
                OnPropertyChanged(nameof(Folder));
            }
        }

        public Image CloudDisconnected
        {
            get => _cloudDisconnected;
            set
            {
                // CloudDisconnected and CloudConnected are two images. Nothing here tracks
                // connection state or picks one of them.
                _cloudDisconnected = value;
                OnPropertyChanged(nameof(CloudDisconnected));
            }
        }

        public Image CloudConnected
        {
            get => _cloudConnected;
            set
            {
                _cloudConnected = value;
                OnPropertyChanged(nameof(CloudConnected));

            }
        }

        public Image Menu
        {
            get => _menu;
            set
            {
                _menu = value;
                OnPropertyChanged(nameof(Menu));

            }
        }

        public Image Refresh
        {
            get => _refresh_icon;
            set
            {
                // Stores into _refresh_icon but notifies as Refresh, which is the property name
                // bindings must use.
                _refresh_icon = value;
                OnPropertyChanged(nameof(Refresh));
            }
        }

        public Image Help
        {
            get => _help;
            set
            {
                _help = value;
                OnPropertyChanged(nameof(Help));
            }
        }

        public Image Add
        {
            get => _add;
            set
            {
                _add = value;
                OnPropertyChanged(nameof(Add));
            }
        }

        public Image Approve
        {
            get => _approve;
            set
            {
                _approve = value;
                OnPropertyChanged(nameof(Approve));
            }
        }

        public Image HeaderBack
        {
            get => _headerBack;
            set
            {
                _headerBack = value;
                OnPropertyChanged(nameof(HeaderBack));
            }
        }

        public Image IconClose
        {
            get => _iconClose;
            set
            {
                // HeaderBack and IconClose are separate images; setting one never changes the
                // other.
                _iconClose = value;
                OnPropertyChanged(nameof(IconClose));
            }
        }

        public Image ElementMark
        {
            get => _elementMark;
            set
            {
                _elementMark = value;
                OnPropertyChanged(nameof(ElementMark));
            }
        }

        public Image ListDetails
        {
            get => _listDetails;
            set
            {
                _listDetails = value;
                OnPropertyChanged(nameof(ListDetails));
            }
        }

        public Image BackgroundCircle
        {
            get => _backgroundCircle;
            set
            {
                _backgroundCircle = value;
                OnPropertyChanged(nameof(BackgroundCircle));
            }
        }

        public Image Gps
        {
            get => _gps;
            set
            {
                _gps = value;
                OnPropertyChanged(nameof(Gps));
            }
        }

        public Image Pdf9632
        {
            get => _pdf9632;
            set
            {
                // Pdf9632 through Undefined9632 are separate image properties, each stored and
                // notified on its own.
                _pdf9632 = value;
                OnPropertyChanged(nameof(Pdf9632));
            }
        }

        public Image Xlsx9632
        {
            get => _xlsx9632;
            set
            {
                _xlsx9632 = value;
                OnPropertyChanged(nameof(Xlsx9632));
            }
        }

        public Image Pst9632
        {
            get => _pst9632;
            set
            {
                _pst9632 = value;
                OnPropertyChanged(nameof(Pst9632));
            }
        }

        public Image Pptx962
        {
            get => _pptx962;
            set
            {
                // Bindings must use the exact name Pptx962, which is what nameof passes here.
                _pptx962 = value;
                OnPropertyChanged(nameof(Pptx962));
            }
        }

        public Image Docx9632
        {
            get => _docx9632;
            set
            {
                _docx9632 = value;
                OnPropertyChanged(nameof(Docx9632));
            }
        }

        public Image Jpg9632
        {
            get => _jpg9632;
            set
            {
                _jpg9632 = value;
                OnPropertyChanged(nameof(Jpg9632));
            }
        }

        public Image Undefined9632
        {
            get => _undefined9632;
            set
            {
                // Undefined9632 is assigned like the others. Nothing here substitutes it when
                // another image is null.
                _undefined9632 = value;
                OnPropertyChanged(nameof(Undefined9632));
            }
        }
        #endregion
    }
}
