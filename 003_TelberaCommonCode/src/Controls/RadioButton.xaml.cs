/*
 * A tappable radio control built on a StackLayout whose XAML supplies a Label and an Image. Most
 * bindable properties forward into those children through change callbacks, and the image shows
 * CheckedSource or UncheckedSource depending on IsChecked. A tap checks this button and unchecks
 * same-group siblings that sit directly in the same parent StackLayout. IsChecked binds two-way,
 * so the selection flows back to the source.
 */
using System.Linq;
using Xamarin.Forms;

namespace Telbera.Common.Controls;

public partial class RadioButton : StackLayout
{
	public static readonly BindableProperty TextProperty =
		BindableProperty.Create(nameof(Text), typeof(string), typeof(RadioButton), null, BindingMode.OneWay, null, TextPropertyChanged);

	public static readonly BindableProperty ValueProperty =
		BindableProperty.Create(nameof(Value), typeof(string), typeof(RadioButton), null, BindingMode.OneWay);

	public static readonly BindableProperty TextColorProperty =
	   BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(RadioButton), Color.Black, BindingMode.OneWay, null, TextColorPropertyChanged);

	public static readonly BindableProperty LineBreakModeProperty =
		BindableProperty.Create(nameof(LineBreakMode), typeof(LineBreakMode), typeof(RadioButton), LineBreakMode.WordWrap, BindingMode.OneWay, null, LineBreakModePropertyChanged);

	public static readonly BindableProperty GroupNameProperty =
	   BindableProperty.Create(nameof(GroupName), typeof(string), typeof(RadioButton), null, BindingMode.OneWay);

	public static readonly BindableProperty IsCheckedProperty =
	   BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(RadioButton), false, BindingMode.TwoWay, null, IsCheckedPropertyChanged);

	public static readonly BindableProperty CheckedSourceProperty =
	   BindableProperty.Create(nameof(CheckedSource), typeof(ImageSource), typeof(RadioButton), null, BindingMode.OneWay, null, CheckedSourcePropertyChanged);

	public static readonly BindableProperty UncheckedSourceProperty =
	   BindableProperty.Create(nameof(UncheckedSource), typeof(ImageSource), typeof(RadioButton), null, BindingMode.OneWay, null, UncheckedSourcePropertyChanged);

	/// <summary>
	/// Change callbacks run only when a value is set, so the 9.0 default never reaches the image.
	/// Its size is applied only once ButtonSize is assigned.
	/// </summary>
	public static readonly BindableProperty ButtonSizeProperty =
	   BindableProperty.Create(nameof(ButtonSize), typeof(double), typeof(RadioButton), 9.0, BindingMode.OneWay, null, ButtonSizePropertyChanged);

	/// <summary>
	/// This is a string, not a bool. The callback compares it with bool.TrueString, so only the
	/// exact text "True" shows the control; "true" or any other text hides it.
	/// </summary>
	public static readonly BindableProperty IsRadioButtonControlVisibleProperty =
	   BindableProperty.Create(nameof(IsRadioButtonControlVisible), typeof(string), typeof(RadioButton), bool.TrueString, BindingMode.OneWay, null, IsRadioButtonControlVisiblePropertyChanged);

	public string Text
	{
		get => (string)GetValue(TextProperty);
		set => SetValue(TextProperty, value);
	}
	public string Value
	{
		get => (string)GetValue(ValueProperty);
		set => SetValue(ValueProperty, value);
	}


	/// <summary>
	/// This is not a bindable property: it reads and writes the inner label directly, so it cannot
	/// be a binding target. The converter lets XAML pass named sizes as well as numbers.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
	public double FontSize
	{
		get => Label.FontSize;
		set => Label.FontSize = value;
	}

	public Color TextColor
	{
		get => (Color)GetValue(TextColorProperty);
		set => SetValue(TextColorProperty, value);
	}

	public LineBreakMode LineBreakMode
	{
		get => (LineBreakMode)GetValue(LineBreakModeProperty);
		set => SetValue(LineBreakModeProperty, value);
	}

	public string GroupName
	{
		get => (string)GetValue(GroupNameProperty);
		set => SetValue(GroupNameProperty, value);
	}

	public bool IsChecked
	{
		get => (bool)GetValue(IsCheckedProperty);
		set => SetValue(IsCheckedProperty, value);
	}

	public ImageSource CheckedSource
	{
		get => (ImageSource)GetValue(CheckedSourceProperty);
		set => SetValue(CheckedSourceProperty, value);
	}

	public ImageSource UncheckedSource
	{
		get => (ImageSource)GetValue(UncheckedSourceProperty);
		set => SetValue(UncheckedSourceProperty, value);
	}

	public double ButtonSize
	{
		get => (double)GetValue(ButtonSizeProperty);
		set => SetValue(ButtonSizeProperty, value);
	}

	public string IsRadioButtonControlVisible
	{
		get => (string)GetValue(IsRadioButtonControlVisibleProperty);
		set => SetValue(IsRadioButtonControlVisibleProperty, value);
	}

	public RadioButton()
	{
		InitializeComponent();

		// The recognizer covers the whole StackLayout, so a tap on the label or the image selects
		// the button. Clearing first removes any recognizer already present.
		var tapGestureRecognizer = new TapGestureRecognizer
		{
			Command = new Command(() => OnChecked(this))
		};
		GestureRecognizers.Clear();
		GestureRecognizers.Add(tapGestureRecognizer);
	}

	/// <summary>
	/// Unchecks siblings only when the parent is a StackLayout, and only among its direct children.
	/// GroupName is compared with ==, so buttons with a null GroupName in one stack act as one
	/// group. The tapped button is then set checked; tapping an already checked button changes
	/// nothing and never unchecks it.
	/// </summary>
	private static void OnChecked(RadioButton checkedRadioButton)
	{
		if (checkedRadioButton.Parent is StackLayout stackbase)
		{
			foreach (var item in stackbase.Children.OfType<RadioButton>().Where(i => i != checkedRadioButton && i.GroupName == checkedRadioButton.GroupName))
			{
				item.IsChecked = false;
			}
		}
		checkedRadioButton.IsChecked = true;
	}

	private static void TextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		var control = (RadioButton)bindable;
		control.Label.Text = (string)newvalue;
		// A null or empty text hides the label, so it takes no space beside the image.
		control.Label.IsVisible = !string.IsNullOrEmpty((string)newvalue);
	}

	private static void TextColorPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		var control = (RadioButton)bindable;
		control.Label.TextColor = (Color)newvalue;
	}

	private static void LineBreakModePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		var control = (RadioButton)bindable;
		control.Label.LineBreakMode = (LineBreakMode)newvalue;
	}

	/// <summary>
	/// This runs only on an actual change. A button that starts unchecked at the default false
	/// therefore gets its image from UncheckedSourcePropertyChanged instead.
	/// </summary>
	private static void IsCheckedPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		var control = (RadioButton)bindable;
		control.Image.Source = (bool)newvalue ? control.CheckedSource : control.UncheckedSource;
	}

	/// <summary>
	/// Applies the new image only if it matches the current state. Setting the sources before or
	/// after IsChecked therefore ends with the right image either way.
	/// </summary>
	private static void CheckedSourcePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		var control = (RadioButton)bindable;
		if (control.IsChecked)
			control.Image.Source = (ImageSource)newvalue;
	}

	private static void UncheckedSourcePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		var control = (RadioButton)bindable;
		if (!control.IsChecked)
			control.Image.Source = (ImageSource)newvalue;
	}

	private static void ButtonSizePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		var control = (RadioButton)bindable;
		control.Image.HeightRequest = (double)newvalue;
		control.Image.WidthRequest = (double)newvalue;
	}

	private static void IsRadioButtonControlVisiblePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
	{
		var control = (RadioButton)bindable;
		control.IsVisible = (string)newvalue == bool.TrueString;
	}
}
