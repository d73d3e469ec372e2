/*
 * A composite view that forwards its own bindable properties to child controls named Image, Label
 * and BoxView, which InitializeComponent creates from the markup. Each property is a
 * BindableProperty, and its change callback casts the new value and assigns it to the matching
 * child, so values or bindings set on this control reach the inner controls. The callbacks run
 * only when a value actually changes, so a child keeps its markup value until a different value is
 * set. FontAutoScalingEnabled has no callback of its own and is read only when FontSize changes.
 */
namespace Telbera.MobileAction.CustomControls;

using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

public partial class ImageLabel : ContentView
{

	public ImageLabel()
	{

		// The change callbacks dereference the child controls created here. Default values do not
		// fire callbacks: setting IsVisibleImage to true, its default, leaves Image as the markup
		// defines it.
		this.InitializeComponent();
	}

	/// <summary>
	/// This value is only read inside the FontSize callback, so toggling it later does not update
	/// Label by itself.
	/// </summary>
	public bool FontAutoScalingEnabled
	{
		get => (bool)GetValue(FontAutoScalingEnabledProperty);
		set => SetValue(FontAutoScalingEnabledProperty, value);
	}

	public ImageSource Source
	{
		get => (ImageSource)GetValue(SourceProperty);
		set => SetValue(SourceProperty, value);
	}

	public string Text
	{
		get => (string)GetValue(TextProperty);
		set => SetValue(TextProperty, value);
	}
	public double FontSize
	{
		get => (double)GetValue(FontSizeProperty);
		set => SetValue(FontSizeProperty, value);
	}

	public Color TextColor
	{
		get => (Color)GetValue(TextColorProperty);
		set => SetValue(TextColorProperty, value);
	}

	public FontAttributes LabelFontAttribute
	{
		get => (FontAttributes)GetValue(LabelFontAttributeProperty);
		set => SetValue(LabelFontAttributeProperty, value);
	}

	public TextAlignment LabelTextAlignment
	{
		get => (TextAlignment)GetValue(LabelTextAlignmentProperty);
		set => SetValue(LabelTextAlignmentProperty, value);
	}

	public bool IsVisibleBoxView
	{
		get => (bool)GetValue(IsVisibleBoxViewProperty);
		set => SetValue(IsVisibleBoxViewProperty, value);
	}

	public bool IsVisibleImage
	{
		get => (bool)GetValue(IsVisibleImageProperty);
		set => SetValue(IsVisibleImageProperty, value);
	}

	public LayoutOptions LabelHorizontalOption
	{
		get => (LayoutOptions)GetValue(LabelHorizontalOptionProperty);
		set => SetValue(LabelHorizontalOptionProperty, value);
	}

	/// <summary>
	/// The default is null, and this callback is the only one that checks its child for null before
	/// assigning.
	/// </summary>
	public static readonly BindableProperty SourceProperty =
		BindableProperty.Create(nameof(Source),
			typeof(ImageSource),
			typeof(ImageLabel),
			null,
			propertyChanged: SourcePropertyChanged);

	public static readonly BindableProperty TextProperty =
		BindableProperty.Create(nameof(Text),
			typeof(string),
			typeof(ImageLabel),
			null,
			propertyChanged: TextPropertyChanged);

	/// <summary>
	/// The default 0 never reaches Label, because callbacks do not run for defaults. Label keeps
	/// its markup size until some other value, such as 14, is set.
	/// </summary>
	public static readonly BindableProperty FontSizeProperty =
		BindableProperty.Create(nameof(FontSize),
			typeof(double),
			typeof(ImageLabel),
			0d,
			propertyChanged: FontSizePropertyChanged);

	public static readonly BindableProperty TextColorProperty =
		BindableProperty.Create(nameof(TextColor),
			typeof(Color),
			typeof(ImageLabel),
			Colors.Black,
			propertyChanged: TextColorPropertyChanged);

	public static readonly BindableProperty IsVisibleBoxViewProperty =
		BindableProperty.Create(nameof(IsVisibleBoxView),
			typeof(bool),
			typeof(ImageLabel),
			true,
			propertyChanged: IsVisibleBoxViewPropertyChange);

	public static readonly BindableProperty IsVisibleImageProperty =
		BindableProperty.Create(nameof(IsVisibleImage),
			typeof(bool),
			typeof(ImageLabel),
			true,
			propertyChanged: IsVisibleImagePropertyChange);

	public static readonly BindableProperty LabelFontAttributeProperty =
		BindableProperty.Create(nameof(LabelFontAttribute),
			typeof(FontAttributes),
			typeof(ImageLabel),
			FontAttributes.None,
			propertyChanged: LabelFontAttributePropertyChanged);

	public static readonly BindableProperty LabelTextAlignmentProperty =
		BindableProperty.Create(nameof(LabelTextAlignment),
			typeof(TextAlignment),
			typeof(ImageLabel),
			TextAlignment.Start,
			propertyChanged: LabelTextAlignmentPropertyChanged);

	public static readonly BindableProperty LabelHorizontalOptionProperty =
		BindableProperty.Create(nameof(LabelHorizontalOption),
			typeof(LayoutOptions),
			typeof(ImageLabel),
			LayoutOptions.Start,
			propertyChanged: LabelHorizontalOptionPropertyChanged);

	/// <summary>
	/// No propertyChanged callback is registered, so a change here alone leaves Label untouched.
	/// </summary>
	public static readonly BindableProperty FontAutoScalingEnabledProperty =
		BindableProperty.Create(nameof(FontAutoScalingEnabled),
			typeof(bool),
			typeof(ImageLabel),
			false);

	private static void SourcePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		if (bindable is not ImageLabel imgLabel)
			return;

		// When Image is null the new source is dropped, though the bindable value is still stored
		// on this control.
		if (imgLabel.Image != null)
			imgLabel.Image.Source = (ImageSource)newvalue;
	}

	private static void TextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		if (bindable is not ImageLabel imgLabel)
			return;

		// A null Text is passed through to Label unchanged.
		imgLabel.Label.Text = (string)newvalue;
	}

	private static void FontSizePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{

		if (bindable is not ImageLabel imgLabel)
			return;

		imgLabel.Label.FontSize = (double)newvalue;
		// This can only switch scaling off, never on. With the flag false, setting FontSize to 18
		// gives Label a size of 18 and turns its scaling off. With the flag true, Label keeps its
		// own scaling setting.
		if (!imgLabel.FontAutoScalingEnabled)
			imgLabel.Label.FontAutoScalingEnabled = false;
	}

	private static void TextColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		if (bindable is not ImageLabel imgLabel)
			return;

		imgLabel.Label.TextColor = (Color)newvalue;
	}

	private static void IsVisibleBoxViewPropertyChange(BindableObject bindable, object oldvalue, object newvalue)
	{
		if (bindable is not ImageLabel imgLabel)
			return;

		// Hides or shows only the BoxView child. The other children are unaffected.
		imgLabel.BoxView.IsVisible = (bool)newvalue;
	}

	private static void IsVisibleImagePropertyChange(BindableObject bindable, object oldvalue, object newvalue)
	{
		if (bindable is not ImageLabel imgLabel)
			return;

		imgLabel.Image.IsVisible = (bool)newvalue;
	}

	private static void LabelFontAttributePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		if (bindable is not ImageLabel imgLabel)
			return;

		// The value is unboxed through a nullable, so a null value becomes FontAttributes.None
		// instead of throwing.
		imgLabel.Label.FontAttributes = ((FontAttributes?)newvalue).GetValueOrDefault();
	}

	private static void LabelTextAlignmentPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		if (bindable is not ImageLabel imgLabel)
			return;

		// Only horizontal text alignment is mapped. Label's vertical alignment stays as it is.
		imgLabel.Label.HorizontalTextAlignment = (TextAlignment)newvalue;
	}

	private static void LabelHorizontalOptionPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		if (bindable is not ImageLabel imgLabel)
			return;

		// This sets where Label sits in its parent layout, which is separate from the text
		// alignment inside it.
		imgLabel.Label.HorizontalOptions = (LayoutOptions)newvalue;
	}
}
