/*
 * A tappable checkbox view with a label. Each bindable property has a static changed callback that
 * copies its value into a named child from the XAML (CheckBoxImage, CheckBoxLabel, GridStack,
 * InnerGridStack). A tap on the view or on its image runs a command that flips IsChecked. The
 * IsChecked callback then swaps the image between the checked and unchecked sources and refreshes
 * the image background. The two image-source callbacks replace the shown image only when it
 * matches the current state, so image sources and IsChecked can be set in any order.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls.CustomControls;

public partial class ExtendedCheckBox : ContentView, INotifyPropertyChanged
{
    public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(
        "LabelText", typeof(string), typeof(ExtendedCheckBox), string.Empty,
        BindingMode.OneWay,
        propertyChanged: LabelTextPropertyChanged);

    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
        "FontSize", typeof(double), typeof(ExtendedCheckBox), Font.Default.FontSize,
        BindingMode.OneWay,
        propertyChanged: FontSizePropertyChanged);

    public static readonly BindableProperty FontColorProperty = BindableProperty.Create(
        "FontColor", typeof(Color), typeof(ExtendedCheckBox), Color.Black,
        BindingMode.OneWay,
        propertyChanged: FontColorPropertyChanged);

    public static readonly BindableProperty FontAttributesProperty = BindableProperty.Create(
        "FontAttributes", typeof(FontAttributes), typeof(ExtendedCheckBox), FontAttributes.None,
        BindingMode.OneWay,
        propertyChanged: FontAttributesPropertyChanged);

    public static readonly BindableProperty ToolHeightProperty = BindableProperty.Create(
        "ToolHeight", typeof(int), typeof(ExtendedCheckBox), 0,
        BindingMode.OneWay,
        propertyChanged: ToolHeightPropertyChanged);

    public static readonly BindableProperty ToolWidthProperty = BindableProperty.Create(
        "ToolWidth", typeof(int), typeof(ExtendedCheckBox), 0,
        BindingMode.OneWay,
        propertyChanged: ToolWidthPropertyChanged);

    /// <summary>
    /// This is the only two-way property, so a toggle from a tap writes the new state back to
    /// whatever source it is bound to.
    /// </summary>
    public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(
        "IsChecked", typeof(bool), typeof(ExtendedCheckBox), false,
        BindingMode.TwoWay,
        propertyChanged: IsCheckedPropertyChanged);

    public static readonly BindableProperty IsCheckBoxVisibleProperty = BindableProperty.Create(
        "IsCheckBoxVisible", typeof(bool), typeof(ExtendedCheckBox), true,
        BindingMode.OneWay,
        propertyChanged: IsCheckBoxVisiblePropertyChanged);

    /// <summary>
    /// The default is null, so the image shows nothing in the checked state until a source is
    /// supplied.
    /// </summary>
    public static readonly BindableProperty CheckedImageSourceProperty = BindableProperty.Create(
        "CheckedImageSource", typeof(ImageSource), typeof(ExtendedCheckBox), null,
        BindingMode.OneWay,
        propertyChanged: CheckedImageSourcePropertyChanged);

    public static readonly BindableProperty UncheckedImageSourceProperty = BindableProperty.Create(
        "UncheckedImageSource", typeof(ImageSource), typeof(ExtendedCheckBox), null,
        BindingMode.OneWay,
        propertyChanged: UncheckedImageSourcePropertyChanged);

    /// <summary>
    /// Set at the end of the constructor, after the gesture wiring, and checked by the tap handler.
    /// </summary>
    private bool _isInitialized;

    public Color checkBoxColor;

    public ExtendedCheckBox()
    {
        InitializeComponent();

        BindingContext = this;

        // The color comes from the application resources, so Application.Current must exist and
        // hold this key when the control is built.
        checkBoxColor = (Color)Application.Current.Resources["CheckBoxBackgroundColor"];

        // The command toggles IsChecked through OnChecked, and that change drives the image swap.
        var tapGesture = new TapGestureRecognizer
        {
            Command = new Command(() => { OnChecked(this); })
        };

        // Clearing first leaves this tap recognizer as the view's only recognizer.
        GestureRecognizers.Clear();
        GestureRecognizers.Add(tapGesture);
        tapGesture.Tapped += OnCheckBoxTapped;
        // The same recognizer is attached to the image so that taps landing on the image also
        // toggle the state.
        CheckBoxImage.GestureRecognizers.Add(tapGesture);

        _isInitialized = true;
        // Applies the initial image background after the children exist, because the IsChecked
        // callback does not run for the default false.
        UpdateBackgroundColor();
    }

    public string LabelText
    {
        get => (string)GetValue(LabelTextProperty);
        set => SetValue(LabelTextProperty, value);
    }

    public double FontSize
    {
        get => (double)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    public Color FontColor
    {
        get => (Color)GetValue(FontColorProperty);
        set => SetValue(FontColorProperty, value);
    }

    public FontAttributes FontAttributes
    {
        get => (FontAttributes)GetValue(FontAttributesProperty);
        set => SetValue(FontAttributesProperty, value);
    }

    public int ToolHeight
    {
        get => (int)GetValue(ToolHeightProperty);
        set => SetValue(ToolHeightProperty, value);
    }

    public int ToolWidth
    {
        get => (int)GetValue(ToolWidthProperty);
        set => SetValue(ToolWidthProperty, value);
    }

    public bool IsChecked
    {
        get => (bool)GetValue(IsCheckedProperty);
        set => SetValue(IsCheckedProperty, value);
    }

    public bool IsCheckBoxVisible
    {
        get => (bool)GetValue(IsCheckBoxVisibleProperty);
        set => SetValue(IsCheckBoxVisibleProperty, value);
    }

    public ImageSource CheckedImageSource
    {
        get => (ImageSource)GetValue(CheckedImageSourceProperty);
        set => SetValue(CheckedImageSourceProperty, value);
    }

    public ImageSource UncheckedImageSource
    {
        get => (ImageSource)GetValue(UncheckedImageSourceProperty);
        set => SetValue(UncheckedImageSourceProperty, value);
    }


    /// <summary>
    /// Flipping the value always changes it, so the bindable system always raises
    /// IsCheckedPropertyChanged here.
    /// </summary>
    private static void OnChecked(ExtendedCheckBox extendedCheckBox)
    {
        extendedCheckBox.IsChecked = !extendedCheckBox.IsChecked;
    }

    /// <summary>
    /// The new value picks the source, so true shows CheckedImageSource and false shows
    /// UncheckedImageSource, even if that source is still null.
    /// </summary>
    private static void IsCheckedPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var checkbox = (ExtendedCheckBox)bindable;
        checkbox.CheckBoxImage.Source =
            (bool)newvalue ? checkbox.CheckedImageSource : checkbox.UncheckedImageSource;
        checkbox.UpdateBackgroundColor();
    }

    private static void LabelTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var checkBox = (ExtendedCheckBox)bindable;
        var text = (string)newvalue;
        checkBox.CheckBoxLabel.Text = text;
    }

    /// <summary>
    /// The label is drawn one point smaller than the requested size: FontSize 14 gives a label size
    /// of 13. The callback does not run for the default value, so the label keeps its XAML size
    /// until FontSize is set.
    /// </summary>
    private static void FontSizePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var checkBox = (ExtendedCheckBox)bindable;
        checkBox.CheckBoxLabel.FontSize = (double)newvalue - 1;
    }

    private static void FontColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var checkBox = (ExtendedCheckBox)bindable;
        checkBox.CheckBoxLabel.TextColor = (Color)newvalue;
    }

    private static void FontAttributesPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var checkBox = (ExtendedCheckBox)bindable;
        checkBox.CheckBoxLabel.FontAttributes = (FontAttributes)newvalue;
    }

    /// <summary>
    /// Three units are added to the requested height: ToolHeight 30 gives HeightRequest 33. The
    /// default of 0 never reaches this callback.
    /// </summary>
    private static void ToolHeightPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var checkBox = (ExtendedCheckBox)bindable;
        var value = (int)newvalue;
        checkBox.HeightRequest = value + 3;
    }

    /// <summary>
    /// ToolWidth acts as a percentage split of the outer grid. For example, 30 gives star columns
    /// of 30 and 70, so the first column takes 30 percent of the width. Column definitions are
    /// cleared first, so a new value replaces the old split instead of adding to it.
    /// </summary>
    private static void ToolWidthPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var toolWidthCheckBox = (ExtendedCheckBox)bindable;
        var width = (int)newvalue;
        var rowDef1 = new RowDefinition
        {
            Height = new GridLength(1, GridUnitType.Star)
        };

        toolWidthCheckBox.GridStack.RowDefinitions.Add(rowDef1);
        toolWidthCheckBox.GridStack.ColumnDefinitions.Clear();
        toolWidthCheckBox.InnerGridStack.ColumnDefinitions.Clear();

        var colDef1 = new ColumnDefinition
        {
            Width = new GridLength(width, GridUnitType.Star)
        };

        var colDef2 = new ColumnDefinition
        {
            Width = new GridLength(100 - width == 0 ? 1 : 100 - width, GridUnitType.Star)
        };

        var colDef3 = new ColumnDefinition
        {
            Width = new GridLength(1, GridUnitType.Star)
        };

        // In the inner grid, a flexible column is followed by a fixed 40-unit column.
        var colDef4 = new ColumnDefinition
        {
            Width = new GridLength(40, GridUnitType.Absolute)
        };


        toolWidthCheckBox.GridStack.ColumnDefinitions.Add(colDef1);
        toolWidthCheckBox.GridStack.ColumnDefinitions.Add(colDef2);
        toolWidthCheckBox.InnerGridStack.ColumnDefinitions.Add(colDef3);
        toolWidthCheckBox.InnerGridStack.ColumnDefinitions.Add(colDef4);
    }

    /// <summary>
    /// This hides the whole control, label included, not just the box image.
    /// </summary>
    private static void IsCheckBoxVisiblePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var checkbox = (ExtendedCheckBox)bindable;
        checkbox.IsVisible = (bool)newvalue;
    }

    /// <summary>
    /// The image is replaced only while checked, so a new checked source does not overwrite an
    /// unchecked image that is currently shown.
    /// </summary>
    private static void CheckedImageSourcePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var checkbox = (ExtendedCheckBox)bindable;
        if (checkbox.IsChecked)
        {
            checkbox.CheckBoxImage.Source = (ImageSource)newvalue;
        }
    }

    /// <summary>
    /// This mirrors the checked-source rule: the image changes only while unchecked.
    /// </summary>
    private static void UncheckedImageSourcePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var checkbox = (ExtendedCheckBox)bindable;
        if (!checkbox.IsChecked)
        {
            checkbox.CheckBoxImage.Source = (ImageSource)newvalue;
        }
    }

    /// <summary>
    /// Runs on each tap alongside the command, and only after the constructor has finished.
    /// </summary>
    private void OnCheckBoxTapped(object sender, EventArgs e)
    {
        if (_isInitialized)
        {
            if (IsChecked)
            {
                CheckBoxImage.BackgroundColor = Color.Transparent;
            }
            else
            {
                CheckBoxImage.BackgroundColor = Color.Transparent;
            }
        }
    }

    /// <summary>
    /// Called from the constructor and after every IsChecked change, so the background follows the
    /// state.
    /// </summary>
    private void UpdateBackgroundColor()
    {
        if (IsChecked)
        {
            CheckBoxImage.BackgroundColor = Color.Transparent;
        }
        else
        {
            CheckBoxImage.BackgroundColor = Color.Transparent;
        }
    }
}
