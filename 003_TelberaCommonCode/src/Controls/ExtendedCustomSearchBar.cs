/*
 * Extends the platform search bar with bindable values for its border, corners, padding,
 * placeholder text, cancel button and focus. Every property is registered with TwoWay binding, so
 * a binding that gives no mode writes control-side changes back to its source. Only
 * PlaceholderValue acts inside this class: its change handler copies the value into the base
 * Placeholder. The constructor then replaces several registered defaults with its own starting
 * values.
 */
using Telbera.Common.Extensions;
using Xamarin.Forms;

namespace Telbera.Common.Controls
{
    public class ExtendedCustomSearchBar : SearchBar
    {
        /// <summary>
        /// Exposed as IsFocus but stored through SetFocusProperty, which is registered under the
        /// name "IsFocus". Bindings in XAML therefore use IsFocus.
        /// </summary>
        public bool IsFocus 
        { 
            get { return (bool)GetValue(SetFocusProperty); } 
            set { SetValue(SetFocusProperty, value); }  
        }

        private static void SetFocusPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
        }

        public static BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(int), typeof(ExtendedCustomSearchBar), default(int), BindingMode.TwoWay);

        public static BindableProperty BorderThicknessProperty = BindableProperty.Create(nameof(BorderThickness), typeof(int), typeof(ExtendedCustomSearchBar), default(int), BindingMode.TwoWay);

        /// <summary>
        /// Its registered default is a uniform Thickness of 5 on every side. The constructor does
        /// not set Padding, so 5 is what a new instance starts with.
        /// </summary>
        public static BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(ExtendedCustomSearchBar), new Thickness(5), BindingMode.TwoWay);

        public static BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ExtendedCustomSearchBar), Color.Transparent, BindingMode.TwoWay);

        public bool ShowsCancelButton { get { return (bool)(GetValue(ShowsCancelButtonProperty)); } set { SetValue(ShowsCancelButtonProperty, value); } }

        public int CornerRadius { get { return (int)(GetValue(CornerRadiusProperty)); } set { SetValue(CornerRadiusProperty, value); } }

        public int BorderThickness { get { return (int)(GetValue(BorderThicknessProperty)); } set { SetValue(BorderThicknessProperty, value); } }

        public Color BorderColor { get { return (Color)(GetValue(BorderColorProperty)); } set { SetValue(BorderColorProperty, value); } }

        public Thickness Padding { get { return (Thickness)(GetValue(PaddingProperty)); } set { SetValue(PaddingProperty, value); } }

        /// <summary>
        /// Its default is an empty string. The constructor sets "Search" next, and because that
        /// differs from the default, the change handler runs and copies it into Placeholder.
        /// </summary>
        public static readonly BindableProperty PlaceholderValueProperty = BindableProperty.Create(nameof(PlaceholderValue), typeof(string), typeof(ExtendedCustomSearchBar), string.Empty, BindingMode.TwoWay, propertyChanged: OnPlaceholderValueChanged);

        public static readonly BindableProperty ShowsCancelButtonProperty = BindableProperty.Create(nameof(ShowsCancelButton), typeof(bool), typeof(ExtendedCustomSearchBar), false, BindingMode.TwoWay);

        public static readonly BindableProperty SetFocusProperty = BindableProperty.Create(nameof(IsFocus), typeof(bool), typeof(ExtendedCustomSearchBar), false, BindingMode.TwoWay, propertyChanged: SetFocusPropertyChanged);

        public string PlaceholderValue { get { return (string)(GetValue(PlaceholderValueProperty)); } set { SetValue(PlaceholderValueProperty, value); } }

        /// <summary>
        /// This runs only when the value actually changes, so assigning the same text twice copies
        /// it once. Setting Placeholder directly does not update PlaceholderValue, so the two can
        /// then differ.
        /// </summary>
        static void OnPlaceholderValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExtendedCustomSearchBar)bindable).Placeholder = (string)newValue;
        }

        /// <summary>
        /// These assignments override the registered defaults: BorderThickness goes from 0 to 1,
        /// CornerRadius from 0 to 5 and BorderColor from Transparent to Gray. Because they are
        /// local values, a later style setter for these properties does not replace them.
        /// </summary>
        public ExtendedCustomSearchBar()
        {
            BackgroundColor = Color.White;
            BorderColor = Color.Gray;
            BorderThickness = 1;
            CornerRadius = 5;
            PlaceholderColor = Color.FromHex("787676");
            TextColor = Color.Black;
            PlaceholderValue = "Search";
            ShowsCancelButton = true;
        }
    }
}
