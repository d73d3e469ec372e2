/*
 * Implements a three-position switch (Yes, No and a neutral None) as a StackLayout whose bindable
 * properties push their values into named child views of the XAML part through property-changed
 * callbacks. Taps on a position's views run YesCommand, NoCommand or NeutralCommand, and swipes
 * reported through the ISwipeCallBack methods step the value one position; both paths only assign
 * SwitchValue. SwitchValue's callback calls SetValue(SwitchValueType), which shows one thumb,
 * hides the others and writes SwitchText, whose callback fills DisplayValueText. Layout sizes
 * derive from ToolHeight, ToolWidth and ButtonSize, and SetToolHeight sizes the description label
 * from Text.
 */
using System;

using Xamarin.Forms;

namespace Telbera.Common.Controls;

public partial class SwitchButton : StackLayout, ISwipeCallBack
{
    /// <summary>
    /// Read only by SetToolHeight, where the default -1 and any value up to 400 count as 400. It
    /// has no change callback, so it only takes effect on the next Text change and should be set
    /// before Text.
    /// </summary>
    public double ScreenWidth { get; set; } = -1;

    /// <summary>
    /// Description shown in SwitchLabel; every change also re-estimates that label's height through
    /// SetToolHeight.
    /// </summary>
    public static readonly BindableProperty TextProperty = BindableProperty.Create(
        nameof(Text),
        typeof(string),
        typeof(SwitchButton),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: TextPropertyChanged);

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// Caption of the Yes position. The callback replaces a null or empty caption with "Yes" on the
    /// labels, but the property itself keeps the empty value, which SetYes then uses as a fallback.
    /// </summary>
    public static readonly BindableProperty YesTextProperty = BindableProperty.Create(
        nameof(YesText),
        typeof(string),
        typeof(SwitchButton),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: YesTextPropertyChanged);

    public string YesText
    {
        get => (string)GetValue(YesTextProperty);
        set => SetValue(YesTextProperty, value);
    }

    /// <summary>
    /// Text shown in the value display when Yes is selected; when it is empty, SetYes falls back to
    /// YesText.
    /// </summary>
    public static readonly BindableProperty YesValueProperty = BindableProperty.Create(
        nameof(YesValueProperty),
        typeof(string),
        typeof(SwitchButton),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: YesValuePropertyChanged);

    public string YesValue
    {
        get => (string)GetValue(YesValueProperty);
        set => SetValue(YesValueProperty, value);
    }

    public static readonly BindableProperty NoTextProperty = BindableProperty.Create(
        nameof(NoText),
        typeof(string),
        typeof(SwitchButton),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: NoTextPropertyChanged);

    public string NoText
    {
        get => (string)GetValue(NoTextProperty);
        set => SetValue(NoTextProperty, value);
    }

    public static readonly BindableProperty NoValueProperty = BindableProperty.Create(
        nameof(NoValue),
        typeof(string),
        typeof(SwitchButton),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: NoValuePropertyChanged);

    public string NoValue
    {
        get => (string)GetValue(NoValueProperty);
        set => SetValue(NoValueProperty, value);
    }

    public static readonly BindableProperty NeutralTextProperty = BindableProperty.Create(
        nameof(NeutralText),
        typeof(string),
        typeof(SwitchButton),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: NeutralTextPropertyChanged);

    public string NeutralText
    {
        get => (string)GetValue(NeutralTextProperty);
        set => SetValue(NeutralTextProperty, value);
    }

    /// <summary>
    /// When Neutral is selected, an empty NeutralValue leaves the value display blank, while Yes
    /// and No fall back to their captions.
    /// </summary>
    public static readonly BindableProperty NeutralValueProperty = BindableProperty.Create(
        nameof(NeutralValue),
        typeof(string),
        typeof(SwitchButton),
        defaultBindingMode: BindingMode.TwoWay,
        propertyChanged: NeutralValuePropertyChanged);

    public string NeutralValue
    {
        get => (string)GetValue(NeutralValueProperty);
        set => SetValue(NeutralValueProperty, value);
    }

    /// <summary>
    /// Text color of YesLabel; the constructor overrides the Black default with DefaultTextColor,
    /// as it does for the No and Neutral font colors.
    /// </summary>
    public static readonly BindableProperty YesFontColorProperty = BindableProperty.Create(
        nameof(YesFontColor),
        typeof(Color),
        typeof(SwitchButton),
        Color.Black,
        BindingMode.TwoWay,
        propertyChanged: YesFontColorPropertyChanged);

    public Color YesFontColor
    {
        get => (Color)GetValue(YesFontColorProperty);
        set => SetValue(YesFontColorProperty, value);
    }

    public static readonly BindableProperty NoFontColorProperty = BindableProperty.Create(
        nameof(NoFontColor),
        typeof(Color),
        typeof(SwitchButton),
        Color.Black,
        BindingMode.TwoWay,
        propertyChanged: NoFontColorPropertyChanged);

    public Color NoFontColor
    {
        get => (Color)GetValue(NoFontColorProperty);
        set => SetValue(NoFontColorProperty, value);
    }

    public static readonly BindableProperty NeutralFontColorProperty = BindableProperty.Create(
        nameof(NeutralFontColor),
        typeof(Color),
        typeof(SwitchButton),
        Color.Black,
        BindingMode.TwoWay,
        propertyChanged: NeutralFontColorPropertyChanged);

    public Color NeutralFontColor
    {
        get => (Color)GetValue(NeutralFontColorProperty);
        set => SetValue(NeutralFontColorProperty, value);
    }

    /// <summary>
    /// Font size of SwitchLabel. SetToolHeight reads it, but changing it does not re-run that
    /// estimate, so set it before Text.
    /// </summary>
    public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(
        nameof(FontSize),
        typeof(double),
        typeof(SwitchButton),
        Font.Default.FontSize,
        BindingMode.TwoWay,
        propertyChanged: FontSizePropertyChanged);

    public double FontSize
    {
        get => (double)GetValue(FontSizeProperty);
        set => SetValue(FontSizeProperty, value);
    }

    public static readonly BindableProperty TextColorProperty = BindableProperty.Create(
        nameof(TextColor),
        typeof(Color),
        typeof(SwitchButton),
        Color.Black,
        BindingMode.TwoWay,
        propertyChanged: TextColorPropertyChanged);

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    /// <summary>
    /// Bold raises the row height factor in SetToolHeight from 1.4 to 1.6 times the font size; like
    /// FontSize, it only takes effect on the next Text change.
    /// </summary>
    public static readonly BindableProperty FontAttributeProperty = BindableProperty.Create(
        nameof(FontAttribute),
        typeof(FontAttributes),
        typeof(SwitchButton),
        Font.Default.FontAttributes,
        BindingMode.TwoWay,
        propertyChanged: FontAttributePropertyChanged);

    public FontAttributes FontAttribute
    {
        get => (FontAttributes)GetValue(FontAttributeProperty);
        set => SetValue(FontAttributeProperty, value);
    }

    public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(
        nameof(FontFamily),
        typeof(string),
        typeof(SwitchButton),
        Font.Default.FontFamily,
        BindingMode.TwoWay,
        propertyChanged: FontFamilyPropertyChanged);

    public string FontFamily
    {
        get => (string)GetValue(FontFamilyProperty);
        set => SetValue(FontFamilyProperty, value);
    }

    /// <summary>
    /// Applied to the Yes, No and Neutral labels together.
    /// </summary>
    public static readonly BindableProperty SwitchFontSizeProperty = BindableProperty.Create(
        nameof(SwitchFontSize),
        typeof(double),
        typeof(SwitchButton),
        Font.Default.FontSize,
        BindingMode.TwoWay,
        propertyChanged: SwitchFontSizePropertyChanged);

    public double SwitchFontSize
    {
        get => (double)GetValue(SwitchFontSizeProperty);
        set => SetValue(SwitchFontSizeProperty, value);
    }

    public static readonly BindableProperty SwitchFontAttributeProperty = BindableProperty.Create(
        nameof(SwitchFontAttribute),
        typeof(FontAttributes),
        typeof(SwitchButton),
        Font.Default.FontAttributes,
        BindingMode.TwoWay,
        propertyChanged: SwitchFontAttributePropertyChanged);

    public FontAttributes SwitchFontAttribute
    {
        get => (FontAttributes)GetValue(SwitchFontAttributeProperty);
        set => SetValue(SwitchFontAttributeProperty, value);
    }

    public static readonly BindableProperty SwitchFontFamilyProperty = BindableProperty.Create(
        nameof(SwitchFontFamily),
        typeof(string),
        typeof(SwitchButton),
        Font.Default.FontFamily,
        BindingMode.TwoWay,
        propertyChanged: SwitchFontFamilyPropertyChanged);

    public string SwitchFontFamily
    {
        get => (string)GetValue(SwitchFontFamilyProperty);
        set => SetValue(SwitchFontFamilyProperty, value);
    }

    /// <summary>
    /// Background of SwitchArea only; the position frames take their colors from YesColor, NoColor
    /// and NeutralColor.
    /// </summary>
    public static readonly BindableProperty SwictBackgroundColorProperty = BindableProperty.Create(
        nameof(SwictBackgroundColor),
        typeof(Color),
        typeof(SwitchButton),
        Color.Transparent,
        BindingMode.TwoWay,
        propertyChanged: SwictBackgroundColorPropertyChanged);

    public Color SwictBackgroundColor
    {
        get => (Color)GetValue(SwictBackgroundColorProperty);
        set => SetValue(SwictBackgroundColorProperty, value);
    }


    /// <summary>
    /// Background of NoFrame. IsSwitchEnabledPropertyChanged also copies the current value to the
    /// No view when the switch is re-enabled; YesColor and NeutralColor work the same way.
    /// </summary>
    public static readonly BindableProperty NoColorProperty = BindableProperty.Create(
        nameof(NoColor),
        typeof(Color),
        typeof(SwitchButton),
        Color.Transparent,
        BindingMode.TwoWay,
        propertyChanged: NoColorPropertyChanged);

    public Color NoColor
    {
        get => (Color)GetValue(NoColorProperty);
        set => SetValue(NoColorProperty, value);
    }

    public static readonly BindableProperty YesColorProperty = BindableProperty.Create(
        nameof(YesColor),
        typeof(Color),
        typeof(SwitchButton),
        Color.Transparent,
        BindingMode.TwoWay,
        propertyChanged: YesColorPropertyChanged);

    public Color YesColor
    {
        get => (Color)GetValue(YesColorProperty);
        set => SetValue(YesColorProperty, value);
    }

    public static readonly BindableProperty NeutralColorProperty = BindableProperty.Create(
        nameof(NeutralColor),
        typeof(Color),
        typeof(SwitchButton),
        Color.Transparent,
        BindingMode.TwoWay,
        propertyChanged: NeutralColorPropertyChanged);

    public Color NeutralColor
    {
        get => (Color)GetValue(NeutralColorProperty);
        set => SetValue(NeutralColorProperty, value);
    }

    /// <summary>
    /// Outer height from which InnerHeight derives every position's height; the constructor sets it
    /// to 40.
    /// </summary>
    public static readonly BindableProperty ToolHeightProperty = BindableProperty.Create(
        nameof(ToolHeight),
        typeof(int),
        typeof(SwitchButton),
        0,
        BindingMode.TwoWay,
        propertyChanged: ToolHeightPropertyChanged);

    public int ToolHeight
    {
        get => (int)GetValue(ToolHeightProperty);
        set => SetValue(ToolHeightProperty, value);
    }

    /// <summary>
    /// Requested switch width. The callback raises it to at least 120 for the views and splits it
    /// into thirds, and SetToolHeight scales the available text width by it as a percentage.
    /// </summary>
    public static readonly BindableProperty ToolWidthProperty = BindableProperty.Create(
        nameof(ToolWidth),
        typeof(int),
        typeof(SwitchButton),
        0,
        BindingMode.TwoWay,
        propertyChanged: ToolWidthPropertyChanged);

    public int ToolWidth
    {
        get => (int)GetValue(ToolWidthProperty);
        set => SetValue(ToolWidthProperty, value);
    }

    /// <summary>
    /// Sets the fixed value column in LabelGrid and, like ToolWidth, the switch width; whichever of
    /// the two changes last decides the position widths.
    /// </summary>
    public static readonly BindableProperty ButtonSizeProperty = BindableProperty.Create(
        nameof(ButtonSize),
        typeof(double),
        typeof(SwitchButton),
        0.0d,
        BindingMode.TwoWay,
        propertyChanged: ButtonSizePropertyChanged);

    public double ButtonSize
    {
        get => (double)GetValue(ButtonSizeProperty);
        set => SetValue(ButtonSizeProperty, value);
    }

    public static readonly BindableProperty HideTextProperty = BindableProperty.Create(
        nameof(HideText),
        typeof(bool),
        typeof(SwitchButton),
        false,
        BindingMode.TwoWay,
        propertyChanged: HideTextPropertyChanged);

    public bool HideText
    {
        get => (bool)GetValue(HideTextProperty);
        set => SetValue(HideTextProperty, value);
    }

    /// <summary>
    /// When false, taps and swipes leave SwitchValue unchanged and the three position views turn
    /// DimGray; assigning SwitchValue from code still takes effect.
    /// </summary>
    public static readonly BindableProperty IsSwitchEnabledProperty = BindableProperty.Create(
        nameof(IsSwitchEnabled),
        typeof(bool),
        typeof(SwitchButton),
        true,
        BindingMode.TwoWay,
        propertyChanged: IsSwitchEnabledPropertyChanged);

    public bool IsSwitchEnabled
    {
        get => (bool)GetValue(IsSwitchEnabledProperty);
        set => SetValue(IsSwitchEnabledProperty, value);
    }

    public static readonly BindableProperty IsSwitchVisibleProperty = BindableProperty.Create(
        nameof(IsSwitchVisible),
        typeof(bool),
        typeof(SwitchButton),
        true,
        BindingMode.TwoWay,
        propertyChanged: IsSwitchVisiblePropertyChanged);

    public bool IsSwitchVisible
    {
        get => (bool)GetValue(IsSwitchVisibleProperty);
        set => SetValue(IsSwitchVisibleProperty, value);
    }

    /// <summary>
    /// Current position, with None as the neutral state. Its callback drives all visual state, so
    /// the position should be changed through this property or InitializeSwitch.
    /// </summary>
    public static readonly BindableProperty SwitchValueProperty = BindableProperty.Create(
        nameof(SwitchValue),
        typeof(SwitchValueType),
        typeof(SwitchButton),
        SwitchValueType.None,
        BindingMode.TwoWay,
        propertyChanged: SwitchValuePropertyChanged);

    public SwitchValueType SwitchValue
    {
        get => (SwitchValueType)GetValue(SwitchValueProperty);
        set => SetValue(SwitchValueProperty, value);
    }

    /// <summary>
    /// Written by SetYes, SetNo and SetNeutral; its callback copies it into DisplayValueText.
    /// </summary>
    public static readonly BindableProperty SwitchTextProperty = BindableProperty.Create(
        nameof(SwitchText),
        typeof(string),
        typeof(SwitchButton),
        default(string),
        BindingMode.TwoWay,
        propertyChanged: SwitchTextPropertyChanged);

    public string SwitchText
    {
        get => (string)GetValue(SwitchTextProperty);
        set => SetValue(SwitchTextProperty, value);
    }

    public static readonly BindableProperty IsShowValueProperty = BindableProperty.Create(
        nameof(IsShowValue),
        typeof(bool),
        typeof(SwitchButton),
        true,
        BindingMode.TwoWay,
        propertyChanged: IsShowValuePropertyChanged);

    public bool IsShowValue
    {
        get => (bool)GetValue(IsShowValueProperty);
        set => SetValue(IsShowValueProperty, value);
    }

    /// <summary>
    /// When true, swipes skip the neutral step and MoveToNeutral does nothing.
    /// </summary>
    public static readonly BindableProperty IsNeutralHiddenProperty = BindableProperty.Create(
        nameof(IsNeutralHidden),
        typeof(bool),
        typeof(SwitchButton),
        false,
        BindingMode.TwoWay,
        propertyChanged: IsNeutralHiddenPropertyChanged);

    public bool IsNeutralHidden
    {
        get => (bool)GetValue(IsNeutralHiddenProperty);
        set => SetValue(IsNeutralHiddenProperty, value);
    }


    /// <summary>
    /// Height of each position and of SwitchArea: ToolHeight minus 10, but 30 for any ToolHeight
    /// under 40. For example 40 gives 30, 60 gives 50 and 25 gives 30. The setter ignores its
    /// value.
    /// </summary>
    public int InnerHeight
    {
        get => this.ToolHeight < 40 ? 30 : this.ToolHeight - 10;
        protected set { }
    }
    public static Color DefaultYesColor => Color.FromHex("#049F23");
    public static Color DefaultNoColor => Color.FromHex("#EC3737");
    public static Color DefaultNeutralColor => Color.FromHex("#878787");
    public static Color DefaultTextColor => Color.White;

    /// <summary>
    /// Created in the constructor and attached to the tap recognizers; assigning a new command
    /// afterwards does not change the recognizers already holding the old one.
    /// </summary>
    public Command? YesCommand { get; set; }

    public Command? NoCommand { get; set; }

    public Command? NeutralCommand { get; set; }

    public SwitchButton()
    {
        InitializeComponent();

        // Makes bindings in the XAML part resolve against this control's own properties.
        this.BindingContext = this;

        // These values differ from the registered defaults, so each assignment fires its callback
        // and pushes the value into the matching child view.
        this.NoColor = DefaultNoColor;
        this.YesColor = DefaultYesColor;
        this.NeutralColor = DefaultNeutralColor;

        this.NoFontColor = DefaultTextColor;
        this.YesFontColor = DefaultTextColor;
        this.NeutralFontColor = DefaultTextColor;

        // ToolHeight 40 gives InnerHeight 30. ButtonSize is set after ToolWidth, so its widths
        // (120 split into 40 per position) are the ones left in place, and it also builds the
        // LabelGrid columns.
        this.ToolHeight = 40;
        this.ToolWidth = 120;
        this.ButtonSize = 120;

        // SwitchValue starts at its default None and is not assigned here, so its callback does
        // not run; the neutral-only visibility is set by hand to match.
        this.Yes.IsVisible = false;
        this.No.IsVisible = false;
        this.Neutral.IsVisible = true;

        // Uses the enum names as captions, so the neutral caption starts as "None" rather than
        // empty.
        YesText = SwitchValueType.Yes.ToString();
        NoText = SwitchValueType.No.ToString();
        NeutralText = SwitchValueType.None.ToString();

        // Each listener is given one position view and this control, which implements
        // ISwipeCallBack.
        var swipeListenerYES = new SwipeListener(this.Yes, this);
        var swipeListenerNo = new SwipeListener(this.No, this);
        var swipeListenerNeutral = new SwipeListener(this.Neutral, this);

        this.YesCommand = new Command(MoveToYes);
        this.NoCommand = new Command(MoveToNo);
        this.NeutralCommand = new Command(MoveToNeutral);

        // Each state's thumb, placeholder and frame placeholder get tap recognizers with the same
        // command, so tapping any of them selects that state.
        this.Yes.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = this.YesCommand,
        });
        this.YesPlaceholder.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = this.YesCommand,
        });
        this.YesFramePlaceholder.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = this.YesCommand,
        });

        this.No.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = this.NoCommand,
        });
        this.NoPlaceholder.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = this.NoCommand,
        });
        this.NoFramePlaceholder.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = this.NoCommand,
        });

        this.Neutral.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = this.NeutralCommand,
        });
        this.NeutralPlaceholder.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = this.NeutralCommand,
        });
        this.NeutralFramePlaceholder.GestureRecognizers.Add(new TapGestureRecognizer
        {
            Command = this.NeutralCommand,
        });
    }


    /// <summary>
    /// Steps one position from Yes toward No. Yes goes to None, or straight to No when the neutral
    /// state is hidden, and Neutral goes to No. A swipe on No or on any other view, or while the
    /// switch is disabled, changes nothing.
    /// </summary>
    public void OnLeftSwipe(View? view)
    {
        if (this.IsSwitchEnabled)
        {
            if (view == this.Yes)
            {
                if (!this.IsNeutralHidden)
                {
                    this.SwitchValue = SwitchValueType.None;
                }
                else
                {
                    this.SwitchValue = SwitchValueType.No;
                }
            }
            if (view == this.Neutral)
            {
                this.SwitchValue = SwitchValueType.No;
            }
        }
    }

    /// <summary>
    /// Mirror of OnLeftSwipe toward Yes: No goes to None, or straight to Yes when the neutral state
    /// is hidden, and Neutral goes to Yes; a swipe on Yes changes nothing.
    /// </summary>
    public void OnRightSwipe(View? view)
    {
        if (this.IsSwitchEnabled)
        {
            if (view == this.No)
            {
                if (!this.IsNeutralHidden)
                {
                    this.SwitchValue = SwitchValueType.None;
                }
                else
                {
                    this.SwitchValue = SwitchValueType.Yes;
                }
            }
            if (view == this.Neutral)
            {
                this.SwitchValue = SwitchValueType.Yes;
            }
        }
    }


    /// <summary>
    /// Estimates how many rows the text wraps into and requests a SwitchLabel height of rows times
    /// row height. Only a Text change calls it, so FontSize, FontAttribute, ToolWidth and
    /// ScreenWidth must already be set. A null Text leaves the previous height in place.
    /// </summary>
    private void SetToolHeight()
    {
        if (this.Text != null)
        {
            // Rows split only on Environment.NewLine; where that is "\n", a "\r" left at line ends
            // is stripped in GetLineWidth.
            var lines = this.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);

            // Each character is assumed to be 0.6 times the font size wide; a non-positive
            // FontSize falls back to the label's current size, so 14 gives 8.4.
            var fontSize = this.FontSize > 0 ? this.FontSize : SwitchLabel.FontSize;
            var averageCharWidth = 0.6 * fontSize;

            // Available width is ScreenWidth with a floor of 400, minus 120, scaled by ToolWidth
            // as a percent. With ScreenWidth -1 and ToolWidth 120: 400 - 120 = 280, times 1.2 =
            // 336. A ToolWidth of 0 or less yields 0 or less, which falls back to 400.
            var screenWidth = this.ScreenWidth > 400 ? this.ScreenWidth : 400;

            screenWidth -= 120;

            screenWidth *= Convert.ToDouble(this.ToolWidth) / 100;

            screenWidth = screenWidth <= 0 ? 400 : screenWidth;

            // Convert.ToInt32 rounds half to even; a font size of 14 gives 19.6, rounded to 20.
            var lineHeight = FontAttribute == FontAttributes.Bold ? Convert.ToInt32(fontSize * 1.6) : Convert.ToInt32(fontSize * 1.4);

            int targetHeight = 0;

            foreach (var line in lines)
            {
                targetHeight += GetLineWidth(line, screenWidth, averageCharWidth);
            }

            // Rows times 95 percent of the row height: with a row height of 20,
            // Convert.ToInt16(19.0) is 19, so two rows request 38.
            SwitchLabel.HeightRequest = targetHeight * Convert.ToInt16(lineHeight * 0.95);
        }
    }

    /// <summary>
    /// Returns the number of rows one line needs, not a width: estimated text length divided by
    /// available width, rounded by Convert.ToInt32, plus one. For 50 characters at 8.4 over 336:
    /// 420 / 336 = 1.25 rounds to 1, giving 2 rows; a ratio of 1.6 would round to 2 and give 3. An
    /// empty line still counts as one row.
    /// </summary>
    private static int GetLineWidth(string line, double screenWidth, double averageCharacterWidth)
    {
        line = line.Replace("\r", string.Empty);
        var result = Convert.ToInt32((averageCharacterWidth * line.Length) / screenWidth);
        result++;
        return result <= 0 ? 1 : result;
    }

    /// <summary>
    /// Sets the position and the neutral visibility in one call. The explicit SetValue repaints
    /// even when switchValue equals the current SwitchValue, a case in which the bindable property
    /// raises no change callback.
    /// </summary>
    public void InitializeSwitch(SwitchValueType switchValue = SwitchValueType.None, bool hideNeutral = false)
    {
        SwitchValue = switchValue;
        IsNeutralHidden = hideNeutral;
        SetValue(switchValue);
        // SetNeutral may have just made Neutral visible, so it is hidden again when hideNeutral is
        // true.
        Neutral.IsVisible = Neutral.IsVisible && !hideNeutral;
    }

    /// <summary>
    /// Only assigns SwitchValue; its callback does the repainting.
    /// </summary>
    private void MoveToYes()
    {
        if (IsSwitchEnabled)
        {
            SwitchValue = SwitchValueType.Yes;
        }
    }

    private void MoveToNo()
    {
        if (IsSwitchEnabled)
        {
            SwitchValue = SwitchValueType.No;
        }
    }

    /// <summary>
    /// Unlike MoveToYes and MoveToNo, this also refuses while the neutral state is hidden.
    /// </summary>
    private void MoveToNeutral()
    {
        if (IsSwitchEnabled && !IsNeutralHidden)
        {
            SwitchValue = SwitchValueType.None;
        }
    }

    /// <summary>
    /// Runs on every Text change, including one to null, where SetToolHeight leaves the old height.
    /// </summary>
    private static void TextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        switchButton.SwitchLabel.Text = (string)newvalue;
        switchButton.SetToolHeight();
    }

    /// <summary>
    /// The label gets the raw value first and is then read back, so a null or empty caption becomes
    /// "Yes" on both YesLabel and its placeholder copy.
    /// </summary>
    private static void YesTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        switchButton.YesLabel.Text = (string)newvalue;

        var text = !string.IsNullOrEmpty(switchButton.YesLabel.Text) ? switchButton.YesLabel.Text : SwitchValueType.Yes.ToString();
        switchButton.YesLabel.Text = text;
        switchButton.YesLabelPlaceholder.Text = text;
    }

    /// <summary>
    /// Picks YesValue, then YesLabel's text, then "Yes", and writes it straight to
    /// DisplayValueText.
    /// </summary>
    private static void YesValuePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        _ = (string)newvalue;

        switchButton.DisplayValueText.Text = !string.IsNullOrEmpty(switchButton.YesValue) ? switchButton.YesValue : !string.IsNullOrEmpty(switchButton.YesLabel.Text) ? switchButton.YesLabel.Text : SwitchValueType.Yes.ToString();
    }

    /// <summary>
    /// Same fallback as the Yes caption, ending in "No".
    /// </summary>
    private static void NoTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        switchButton.NoLabel.Text = (string)newvalue;

        var text = !string.IsNullOrEmpty(switchButton.NoLabel.Text) ? switchButton.NoLabel.Text : SwitchValueType.No.ToString();
        switchButton.NoLabel.Text = text;
        switchButton.NoLabelPlaceholder.Text = text;
    }

    /// <summary>
    /// Picks NoValue, then NoLabel's text, then "No".
    /// </summary>
    private static void NoValuePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        switchButton.DisplayValueText.Text = !string.IsNullOrEmpty(switchButton.NoValue) ? switchButton.NoValue : !string.IsNullOrEmpty(switchButton.NoLabel.Text) ? switchButton.NoLabel.Text : SwitchValueType.No.ToString();
    }

    /// <summary>
    /// Unlike Yes and No, an empty neutral caption stays empty on both labels.
    /// </summary>
    private static void NeutralTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        switchButton.NeutralLabel.Text = (string)newvalue;

        var text = !string.IsNullOrEmpty(switchButton.NeutralLabel.Text) ? switchButton.NeutralLabel.Text : string.Empty;
        switchButton.NeutralLabel.Text = text;
        switchButton.NeutralLabelPlaceholder.Text = text;
    }

    /// <summary>
    /// Picks NeutralValue, then NeutralLabel's text, then "None".
    /// </summary>
    private static void NeutralValuePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        switchButton.DisplayValueText.Text = !string.IsNullOrEmpty(switchButton.NeutralValue) ? switchButton.NeutralValue : !string.IsNullOrEmpty(switchButton.NeutralLabel.Text) ? switchButton.NeutralLabel.Text : SwitchValueType.None.ToString();
    }

    private static void YesFontColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).YesLabel.TextColor = (Color)newvalue;
    }

    private static void NoFontColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).NoLabel.TextColor = (Color)newvalue;
    }

    private static void NeutralFontColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).NeutralLabel.TextColor = (Color)newvalue;
    }

    /// <summary>
    /// Only updates the label font; the height from SetToolHeight is not recomputed here.
    /// </summary>
    private static void FontSizePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).SwitchLabel.FontSize = (double)newvalue;
    }

    private static void TextColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).SwitchLabel.TextColor = (Color)newvalue;
    }

    private static void FontAttributePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).SwitchLabel.FontAttributes = (FontAttributes)newvalue;
    }

    private static void FontFamilyPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var button = (SwitchButton)bindable;
        button.YesLabel.FontFamily = (string)newvalue;
        button.NoLabel.FontFamily = (string)newvalue;
        button.NeutralLabel.FontFamily = (string)newvalue;
    }

    private static void SwitchFontSizePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var button = (SwitchButton)bindable;
        button.YesLabel.FontSize = (double)newvalue;
        button.NoLabel.FontSize = (double)newvalue;
        button.NeutralLabel.FontSize = (double)newvalue;
    }

    private static void SwitchFontAttributePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var button = (SwitchButton)bindable;
        button.YesLabel.FontAttributes = (FontAttributes)newvalue;
        button.NoLabel.FontAttributes = (FontAttributes)newvalue;
        button.NeutralLabel.FontAttributes = (FontAttributes)newvalue;
    }

    private static void SwitchFontFamilyPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).SwitchLabel.FontFamily = (string)newvalue;
    }

    private static void SwictBackgroundColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).SwitchArea.BackgroundColor = (Color)newvalue;
    }

    private static void NoColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).NoFrame.BackgroundColor = (Color)newvalue;
    }

    private static void YesColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).YesFrame.BackgroundColor = (Color)newvalue;
    }

    private static void NeutralColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).NeutralFrame.BackgroundColor = (Color)newvalue;
    }

    /// <summary>
    /// Gives SwitchArea and every position's thumb, frame, placeholder and frame placeholder the
    /// same InnerHeight, so all three positions share one height.
    /// </summary>
    private static void ToolHeightPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        switchButton.ToolHeight = (int)newvalue;

        switchButton.SwitchArea.HeightRequest = switchButton.InnerHeight;

        switchButton.Yes.HeightRequest = switchButton.InnerHeight;
        switchButton.YesFrame.HeightRequest = switchButton.InnerHeight;
        switchButton.YesPlaceholder.HeightRequest = switchButton.InnerHeight;
        switchButton.YesFramePlaceholder.HeightRequest = switchButton.InnerHeight;

        switchButton.No.HeightRequest = switchButton.InnerHeight;
        switchButton.NoFrame.HeightRequest = switchButton.InnerHeight;
        switchButton.NoPlaceholder.HeightRequest = switchButton.InnerHeight;
        switchButton.NoFramePlaceholder.HeightRequest = switchButton.InnerHeight;

        switchButton.Neutral.HeightRequest = switchButton.InnerHeight;
        switchButton.NeutralFrame.HeightRequest = switchButton.InnerHeight;
        switchButton.NeutralPlaceholder.HeightRequest = switchButton.InnerHeight;
        switchButton.NeutralFramePlaceholder.HeightRequest = switchButton.InnerHeight;
    }

    /// <summary>
    /// Widths below 120 are raised to 120, and each position gets a third by integer division, so
    /// 200 gives 66 per position and 90 gives 40. This path sizes thumbs, frames and labels but not
    /// the placeholders.
    /// </summary>
    private static void ToolWidthPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        var width = (int)newvalue;

        width = width < 120 ? 120 : width;

        var width3 = width / 3;

        switchButton.SwitchArea.WidthRequest = width;


        switchButton.Yes.WidthRequest = width3;
        switchButton.YesFrame.WidthRequest = width3;
        switchButton.YesLabel.WidthRequest = width3;

        switchButton.No.WidthRequest = width3;
        switchButton.NoFrame.WidthRequest = width3;
        switchButton.NoLabel.WidthRequest = width3;

        switchButton.Neutral.WidthRequest = width3;
        switchButton.NeutralFrame.WidthRequest = width3;
        switchButton.NeutralLabel.WidthRequest = width3;
    }

    /// <summary>
    /// Builds LabelGrid as a star-sized text column and a fixed value column of the unclamped
    /// ButtonSize, then sizes the switch like ToolWidth but with floating-point thirds and
    /// including placeholders. ButtonSize 90 gives a 90-wide value column, a 120-wide switch and 40
    /// per position; 200 gives about 66.7 per position.
    /// </summary>
    private static void ButtonSizePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        var width = (double)newvalue;

        // Clearing first keeps the grid at exactly two columns however often this runs.
        switchButton.LabelGrid.ColumnDefinitions.Clear();

        var textColumn = new ColumnDefinition();
        textColumn.Width = new GridLength(1, GridUnitType.Star);

        var valueColumn = new ColumnDefinition();
        valueColumn.Width = new GridLength(width, GridUnitType.Absolute);

        switchButton.LabelGrid.ColumnDefinitions.Add(textColumn);
        switchButton.LabelGrid.ColumnDefinitions.Add(valueColumn);

        width = width < 120 ? 120 : width;

        var width3 = width / 3;

        switchButton.SwitchArea.WidthRequest = width;

        switchButton.Yes.WidthRequest = width3;
        switchButton.YesFrame.WidthRequest = width3;
        switchButton.YesPlaceholder.WidthRequest = width3;
        switchButton.YesFramePlaceholder.WidthRequest = width3;
        switchButton.YesLabel.WidthRequest = width3;

        switchButton.No.WidthRequest = width3;
        switchButton.NoFrame.WidthRequest = width3;
        switchButton.NoPlaceholder.WidthRequest = width3;
        switchButton.NoLabel.WidthRequest = width3;
        switchButton.NoFramePlaceholder.WidthRequest = width3;

        switchButton.Neutral.WidthRequest = width3;
        switchButton.NeutralFrame.WidthRequest = width3;
        switchButton.NeutralPlaceholder.WidthRequest = width3;
        switchButton.NeutralFramePlaceholder.WidthRequest = width3;
        switchButton.NeutralLabel.WidthRequest = width3;

        switchButton.DisplayValue.WidthRequest = width;
    }

    /// <summary>
    /// When true, SwitchLabel is hidden and the control aligns at the start instead of filling
    /// horizontally; false restores both.
    /// </summary>
    private static void HideTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        if ((bool)newvalue)
        {
            switchButton.HorizontalOptions = LayoutOptions.StartAndExpand;
            switchButton.SwitchLabel.IsVisible = false;
        }
        else
        {
            switchButton.HorizontalOptions = LayoutOptions.FillAndExpand;
            switchButton.SwitchLabel.IsVisible = true;
        }
    }

    /// <summary>
    /// Colors the position views themselves, not their frames; on re-enable each view takes the
    /// current YesColor, NoColor or NeutralColor.
    /// </summary>
    private static void IsSwitchEnabledPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        if (!(bool)newvalue)
        {
            switchButton.Yes.BackgroundColor = Color.DimGray;
            switchButton.No.BackgroundColor = Color.DimGray;
            switchButton.Neutral.BackgroundColor = Color.DimGray;
        }
        else
        {
            switchButton.Yes.BackgroundColor = switchButton.YesColor;
            switchButton.No.BackgroundColor = switchButton.NoColor;
            switchButton.Neutral.BackgroundColor = switchButton.NeutralColor;
        }
    }

    private static void IsSwitchVisiblePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).IsVisible = (bool)newvalue;
    }

    /// <summary>
    /// Every SwitchValue change, whether from taps, swipes, bindings or code, ends here.
    /// </summary>
    private static void SwitchValuePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        var currentValue = (SwitchValueType)newvalue;
        switchButton.SetValue(currentValue);
    }
    /// <summary>
    /// Shows only the Yes thumb with a shadowed frame, sets tail truncation on the other two
    /// placeholder captions, and sets SwitchText to YesValue or, if that is empty, YesText.
    /// </summary>
    protected void SetYes()
    {
        this.Yes.IsVisible = true;
        this.YesFrame.HasShadow = true;

        this.No.IsVisible = false;
        this.NoLabelPlaceholder.LineBreakMode = LineBreakMode.TailTruncation;

        this.Neutral.IsVisible = false;
        this.NeutralLabelPlaceholder.LineBreakMode = LineBreakMode.TailTruncation;

        SwitchText = !string.IsNullOrEmpty(YesValue) ? YesValue : YesText;
    }

    /// <summary>
    /// Same pattern as SetYes for No, using NoValue or NoText.
    /// </summary>
    protected void SetNo()
    {
        this.Yes.IsVisible = false;
        this.YesLabelPlaceholder.LineBreakMode = LineBreakMode.TailTruncation;

        this.No.IsVisible = true;
        this.NoFrame.HasShadow = true;


        this.Neutral.IsVisible = false;
        this.NeutralLabelPlaceholder.LineBreakMode = LineBreakMode.TailTruncation;

        SwitchText = !string.IsNullOrEmpty(NoValue) ? NoValue : NoText;
    }

    /// <summary>
    /// Same pattern for the neutral state, but SwitchText falls back to an empty string rather than
    /// NeutralText.
    /// </summary>
    protected void SetNeutral()
    {
        this.Yes.IsVisible = false;
        this.YesLabelPlaceholder.LineBreakMode = LineBreakMode.TailTruncation;

        this.No.IsVisible = false;
        this.NoLabelPlaceholder.LineBreakMode = LineBreakMode.TailTruncation;

        this.Neutral.IsVisible = true;
        this.NeutralFrame.HasShadow = true;

        SwitchText = !string.IsNullOrEmpty(NeutralValue) ? NeutralValue : string.Empty;
    }


    /// <summary>
    /// Overload by SwitchValueType, separate from BindableObject.SetValue(BindableProperty,
    /// object). It only repaints and does not change SwitchValue; None and any value other than Yes
    /// or No take the neutral branch.
    /// </summary>
    public void SetValue(SwitchValueType value)
    {
        switch (value)
        {
            case SwitchValueType.Yes:
                SetYes();
                break;
            case SwitchValueType.No:
                SetNo();
                break;
            default:
                SetNeutral();
                break;
        }
    }

    private static void SwitchTextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).DisplayValueText.Text = (string)newvalue;
    }

    /// <summary>
    /// Hides the whole value area, while SwitchText keeps updating behind it.
    /// </summary>
    private static void IsShowValuePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        ((SwitchButton)bindable).DisplayValue.IsVisible = (bool)newvalue;
    }

    /// <summary>
    /// Shows or hides the neutral thumb and its placeholder together.
    /// </summary>
    private static void IsNeutralHiddenPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var switchButton = (SwitchButton)bindable;
        switchButton.Neutral.IsVisible = !(bool)newvalue;
        switchButton.NeutralPlaceholder.IsVisible = !(bool)newvalue;
    }
}
