/*
 * Draws a labelled circle from bindable settings. Each of the eleven bindable properties registers
 * a change callback, and every callback calls DrawCircle. DrawCircle builds a fresh outer Frame
 * filled with BorderColor, an inner Frame filled with CircleColor and inset by Border, and a
 * centred Label. It then replaces all children of the stack with that outer frame. No state is
 * kept between draws apart from the property values, so each drawing reflects the current values.
 */
namespace Telbera.MobileAction.CustomControls;

public partial class CircleLabel : VerticalStackLayout
{
    /// <summary>
    /// Each property is registered with TwoWay as its default binding mode and a change callback.
    /// No validation callback is given, so any value of the declared type is stored.
    /// </summary>
    public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(CircleLabel), null, BindingMode.TwoWay, null, TextPropertyChanged);
    public static readonly BindableProperty FontColorProperty = BindableProperty.Create(nameof(FontColor), typeof(Color), typeof(CircleLabel), Colors.Black, BindingMode.TwoWay, null, FontColorPropertyChanged);
    /// <summary>
    /// FontSize and FontFamily start from the default font. The other defaults are fixed colours
    /// and values: black text and outline, a dark gray border and a light gray fill.
    /// </summary>
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(CircleLabel), Font.Default.Size, BindingMode.TwoWay, null, FontSizePropertyChanged);
    public static readonly BindableProperty FontAttributeProperty = BindableProperty.Create(nameof(FontAttribute), typeof(FontAttributes), typeof(CircleLabel), FontAttributes.None, BindingMode.TwoWay, null, FontAttributePropertyChanged);
    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(CircleLabel), Font.Default.Family, BindingMode.TwoWay, null, FontFamilyPropertyChanged);
    /// <summary>
    /// Border and Diameter both default to 0, so until Diameter is set the drawn frames request
    /// zero height and width.
    /// </summary>
    public static readonly BindableProperty BorderProperty = BindableProperty.Create(nameof(Border), typeof(double), typeof(CircleLabel), 0d, BindingMode.TwoWay, null, BorderPropertyChanged);
    public static readonly BindableProperty DiameterProperty = BindableProperty.Create(nameof(Diameter), typeof(double), typeof(CircleLabel), 0d, BindingMode.TwoWay, null, DiameterPropertyChanged);
    public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(CircleLabel), Colors.DarkGray, BindingMode.TwoWay, null, BorderColorPropertyChanged);
    public static readonly BindableProperty CircleColorProperty = BindableProperty.Create(nameof(CircleColor), typeof(Color), typeof(CircleLabel), Colors.LightGray, BindingMode.TwoWay, null, CircleColorPropertyChanged);
    public static readonly BindableProperty OutlineColorProperty = BindableProperty.Create(nameof(OutlineColor), typeof(Color), typeof(CircleLabel), Colors.Black, BindingMode.TwoWay, null, OutlineColorPropertyChanged);
    /// <summary>
    /// When true, the inner frame's outline is transparent, and OutlineColor has no visible effect.
    /// </summary>
    public static readonly BindableProperty HideOutlineProperty = BindableProperty.Create(nameof(HideOutline), typeof(bool), typeof(CircleLabel), false, BindingMode.TwoWay, null, HideOutlinePropertyChanged);

    public CircleLabel()
    {
        // Drawing happens only in the change callbacks, so nothing from DrawCircle appears until
        // some property changes.
        InitializeComponent();
    }

    #region Properties

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public Color FontColor
    {
        get => (Color)GetValue(FontColorProperty);
        set => SetValue(FontColorProperty, value);
    }

    public double FontSize
    {
        get => (double)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    public FontAttributes FontAttribute
    {
        get => (FontAttributes)GetValue(FontAttributeProperty);
        set => SetValue(FontAttributeProperty, value);
    }

    public string FontFamily
    {
        get => (string)GetValue(FontFamilyProperty);
        set => SetValue(FontFamilyProperty, value);
    }

    public double Border
    {
        get => (double)GetValue(BorderProperty);
        set => SetValue(BorderProperty, value);
    }

    public double Diameter
    {
        get => (double)GetValue(DiameterProperty);
        set => SetValue(DiameterProperty, value);
    }

    public Color BorderColor
    {
        get => (Color)GetValue(BorderColorProperty);
        set => SetValue(BorderColorProperty, value);
    }

    public Color CircleColor
    {
        get => (Color)GetValue(CircleColorProperty);
        set => SetValue(CircleColorProperty, value);
    }

    public Color OutlineColor
    {
        get => (Color)GetValue(OutlineColorProperty);
        set => SetValue(OutlineColorProperty, value);
    }

    public bool HideOutline
    {
        get => (bool)GetValue(HideOutlineProperty);
        set => SetValue(HideOutlineProperty, value);
    }

    #endregion

    #region CircleLabel Methods

    /// <summary>
    /// Every callback ignores the old and new values and redraws from the current property values.
    /// Changing several properties in a row therefore rebuilds the whole view tree once per change.
    /// </summary>
    static void TextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    static void FontColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    static void FontSizePropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    static void FontAttributePropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    static void FontFamilyPropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    static void BorderPropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    static void DiameterPropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    static void BorderColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    static void CircleColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    static void OutlineColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    static void HideOutlinePropertyChanged(BindableObject bindable, object oldvalue, object newvalue) => (bindable as CircleLabel).DrawCircle();

    /// <summary>
    /// Rebuilds the visual from scratch on every call instead of updating the existing views.
    /// </summary>
    void DrawCircle()
    {
        // The outer frame's BackgroundColor shows as the ring. It is a full circle of size
        // Diameter with a radius of half that, so Diameter 40 gives CornerRadius 20.
        var border = new Frame
        {
            HeightRequest = Diameter,
            WidthRequest = Diameter,
            CornerRadius = (float)(Diameter / 2),
            BackgroundColor = BorderColor,
            HasShadow = false,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            Margin = 0,
            Padding = 0.2
        };

        // The inner circle shrinks by Border on each side only when it stays positive; with
        // Diameter 40 and Border 4 it is 32, but Border 50 leaves it at 40.
        var diameter = Diameter > 2 * Border ? Diameter - 2 * Border : Diameter;

        // A Margin equal to Border centres the inner circle: with Diameter 40 and Border 4, the
        // sum 4 + 32 + 4 fills the 40-wide outer frame.
        var circle = new Frame
        {
            HeightRequest = diameter,
            WidthRequest = diameter,
            CornerRadius = (float)(diameter / 2),
            BackgroundColor = CircleColor,
            BorderColor = HideOutline ? Colors.Transparent : OutlineColor,
            HasShadow = false,
            HorizontalOptions = LayoutOptions.Start,
            VerticalOptions = LayoutOptions.Start,
            Margin = Border,
            Padding = 0
        };

        // The label is centred both as a view and as text, so short text sits in the middle of the
        // inner circle.
        var label = new Label
        {
            Text = Text,
            FontSize = FontSize,
            FontFamily = FontFamily,
            FontAttributes = FontAttribute,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            VerticalTextAlignment = TextAlignment.Center,
            HorizontalTextAlignment = TextAlignment.Center
        };

        // The label sits inside the inner circle, which sits inside the outer frame; only the
        // outer frame is added to the stack.
        circle.Content = label;
        border.Content = circle;

        // Clearing first keeps the stack to the single latest drawing. Without it, each redraw
        // would place another circle below the previous one.
        Children.Clear();
        Children.Add(border);
    }

    #endregion
}
