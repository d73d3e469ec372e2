/*
 * Composite button made of an image and a label in a stack layout, configured through bindable
 * properties whose change handlers push each new value onto the inner Image or Label. A tap runs
 * Command with CommandParameter through a single tap recognizer, which is rebuilt whenever either
 * of those two properties changes. Text and Source also switch the visibility of their child, so a
 * button with no text shows only its image and one with no source shows only its text. Alignment,
 * ImageSize and UniqueStyleId each spread one value over several child elements at once.
 */
using INotifyPropertyChanged = System.ComponentModel.INotifyPropertyChanged;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
namespace Telbera.Common.Controls
{
	[global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class ImageButton : global::Xamarin.Forms.StackLayout
	{
		public global::System.Windows.Input.ICommand Command
		{
			get => (global::System.Windows.Input.ICommand)GetValue(CommandProperty);
			set => SetValue(CommandProperty, value);
		}

		public object CommandParameter
		{
			get => GetValue(CommandParameterProperty);
			set => SetValue(CommandParameterProperty, value);
		}

		public global::System.Windows.Input.ICommand LongCommand
		{
			get => (global::System.Windows.Input.ICommand)GetValue(LongCommandProperty);
			set => SetValue(LongCommandProperty, value);
		}

		public object LongCommandParameter
		{
			get => GetValue(LongCommandParameterProperty);
			set => SetValue(LongCommandParameterProperty, value);
		}

		public global::Xamarin.Forms.ImageSource Source
		{
			get => (global::Xamarin.Forms.ImageSource)GetValue(SourceProperty);
			set => SetValue(SourceProperty, value);
		}

		public string Text
		{
			get => (string)GetValue(TextProperty);
			set => SetValue(TextProperty, value);
		}

		/// <summary>
		/// Unlike the other properties, this accessor reads and writes the inner Label's font size
		/// directly instead of a bindable value, so it does not go through FontSizeProperty or its
		/// handler. The converter lets markup give named sizes as well as numbers.
		/// </summary>
		[global::System.ComponentModel.TypeConverter(typeof(global::Xamarin.Forms.FontSizeConverter))]
		public double FontSize
		{
			get => Label.FontSize;
			set => Label.FontSize = value;
		}

		public global::Xamarin.Forms.Color TextColor
		{
			get => (global::Xamarin.Forms.Color)GetValue(TextColorProperty);
			set => SetValue(TextColorProperty, value);
		}

		public global::Xamarin.Forms.LineBreakMode LineBreakMode
		{
			get => (global::Xamarin.Forms.LineBreakMode)GetValue(LineBreakModeProperty);
			set => SetValue(LineBreakModeProperty, value);
		}

		public string UniqueStyleId
		{
			get => (string)GetValue(UniqueStyleIdProperty);
			set => SetValue(UniqueStyleIdProperty, value);
		}

		public double ImageSize
		{
			get => (double)GetValue(ImageSizeProperty);
			set => SetValue(ImageSizeProperty, value);
		}

		/// <summary>
		/// Expects the strings Start, Center or End; see AlignmentPropertyChanged for how other
		/// values are handled.
		/// </summary>
		public string Alignment
		{
			get => (string)GetValue(AlignmentProperty);
			set => SetValue(AlignmentProperty, value);
		}

		public ImageButton()
		{
			// Must run before anything else, because every change handler below writes to the
			// Image and Label members used here.
			InitializeComponent();
		}

		public static readonly global::Xamarin.Forms.BindableProperty CommandProperty = global::Xamarin.Forms.BindableProperty.Create("Command", typeof (global::System.Windows.Input.ICommand), typeof (ImageButton), (object)null, global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, CommandPropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		/// <summary>
		/// Builds a fresh TapGestureRecognizer from the new command and the control's current
		/// CommandParameter, so a tap always uses the latest pair.
		/// </summary>
		static void CommandPropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			var view = (ImageButton)bindable;
			var gestureRecognizer = new global::Xamarin.Forms.TapGestureRecognizer
			{
				Command = (global::System.Windows.Input.ICommand)newvalue, CommandParameter = view.CommandParameter
			};

			// Clearing first leaves exactly one recognizer on the view. Without it, each change
			// would add another recognizer and a tap would also run every earlier command. It also
			// removes any other recognizer attached to this view.
			view.GestureRecognizers.Clear();
			view.GestureRecognizers.Add(gestureRecognizer);
		}

		public static readonly global::Xamarin.Forms.BindableProperty CommandParameterProperty = global::Xamarin.Forms.BindableProperty.Create("CommandParameter", typeof (object), typeof (ImageButton), (object)null, global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, CommandParameterPropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		/// <summary>
		/// Mirrors CommandPropertyChanged by pairing the new parameter with the current Command.
		/// Because each handler rebuilds from the other's current value, the order of assignment
		/// does not matter. For example, setting CommandParameter to 5 and then Command to X ends
		/// with one recognizer that runs X with 5.
		/// </summary>
		static void CommandParameterPropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			var view = (ImageButton)bindable;
			var gestureRecognizer = new global::Xamarin.Forms.TapGestureRecognizer
			{
				Command = view.Command, CommandParameter = newvalue
			};

			view.GestureRecognizers.Clear();
			view.GestureRecognizers.Add(gestureRecognizer);
		}

		public static readonly global::Xamarin.Forms.BindableProperty LongCommandProperty = global::Xamarin.Forms.BindableProperty.Create("LongCommand", typeof (global::System.Windows.Input.ICommand), typeof (ImageButton), (object)null, global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, LongCommandPropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		static void LongCommandPropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			((ImageButton)bindable).LongCommand = (global::System.Windows.Input.ICommand)newvalue;
		}

		public static readonly global::Xamarin.Forms.BindableProperty LongCommandParameterProperty = global::Xamarin.Forms.BindableProperty.Create("LongCommandParameter", typeof (object), typeof (ImageButton), (object)null, global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, LongCommandParameterPropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		static void LongCommandParameterPropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			((ImageButton)bindable).LongCommandParameter = newvalue;
		}

		public static readonly global::Xamarin.Forms.BindableProperty TextProperty = global::Xamarin.Forms.BindableProperty.Create("Text", typeof (string), typeof (ImageButton), (object)null, global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, TextPropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		/// <summary>
		/// Shows the label only when there is text. Null or an empty string hides it, so an
		/// icon-only button lays out just the image.
		/// </summary>
		static void TextPropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			var view = (ImageButton)bindable;
			view.Label.Text = (string)newvalue;
			view.Label.IsVisible = !string.IsNullOrEmpty((string)newvalue);
		}

		public static readonly global::Xamarin.Forms.BindableProperty SourceProperty = global::Xamarin.Forms.BindableProperty.Create("Source", typeof (global::Xamarin.Forms.ImageSource), typeof (ImageButton), (object)null, global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, SourcePropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		/// <summary>
		/// Likewise hides the Image when the source is null, so a text-only button lays out just
		/// the label.
		/// </summary>
		static void SourcePropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			var view = (ImageButton)bindable;
			view.Image.Source = (global::Xamarin.Forms.ImageSource)newvalue;
			view.Image.IsVisible = newvalue != null;
		}

		public static readonly global::Xamarin.Forms.BindableProperty TextColorProperty = global::Xamarin.Forms.BindableProperty.Create("TextColor", typeof (global::Xamarin.Forms.Color), typeof (ImageButton), defaultValue: global::Xamarin.Forms.Color.Black, defaultBindingMode: global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, TextColorPropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		static void TextColorPropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			((ImageButton)bindable).Label.TextColor = (global::Xamarin.Forms.Color)newvalue;
		}

		public static readonly global::Xamarin.Forms.BindableProperty LineBreakModeProperty = global::Xamarin.Forms.BindableProperty.Create("LineBreakMode", typeof (global::Xamarin.Forms.LineBreakMode), typeof (ImageButton), defaultValue: global::Xamarin.Forms.LineBreakMode.WordWrap, defaultBindingMode: global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, LineBreakModePropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		static void LineBreakModePropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			((ImageButton)bindable).Label.LineBreakMode = (global::Xamarin.Forms.LineBreakMode)newvalue;
		}

		/// <summary>
		/// Sets only the width, while ImageSize sets both dimensions, so whichever call runs last
		/// wins. For example, ImageSize 24 followed by SetImageWidth(32) leaves an image request of
		/// 32 wide by 24 high.
		/// </summary>
		public void SetImageWidth(double width)
		{
			Image.WidthRequest = width;
		}

		public void SetImageHeight(double height)
		{
			Image.HeightRequest = height;
		}

		/// <summary>
		/// Its handler updates the label when this bindable property changes; the FontSize accessor
		/// above edits the label without using it.
		/// </summary>
		public static readonly global::Xamarin.Forms.BindableProperty FontSizeProperty = global::Xamarin.Forms.BindableProperty.Create("FontSizeChanged", typeof (double), typeof (ImageButton), defaultValue: 0.0, defaultBindingMode: global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, FontSizeChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		static void FontSizeChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			var view = (ImageButton)bindable;
			var value = (double)newvalue;
			// A NaN value is ignored, leaving the label at its current size rather than handing it
			// an undefined size.
			if (!double.IsNaN(value))
			{
				view.Label.FontSize = value;
			}
		}

		public static readonly global::Xamarin.Forms.BindableProperty UniqueStyleIdProperty = global::Xamarin.Forms.BindableProperty.Create("UniqueStyleId", typeof (string), typeof (ImageButton), (object)null, global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, UniqueStyleIdPropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		static void UniqueStyleIdPropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			var view = (ImageButton)bindable;
			var value = (string)newvalue;
			// The same identifier goes to both the label and the image. Null is turned into an
			// empty string so that neither child receives null.
			view.Label.AutomationId = value ?? "";
			view.Image.AutomationId = value ?? "";
		}

		public static readonly global::Xamarin.Forms.BindableProperty ImageSizeProperty = global::Xamarin.Forms.BindableProperty.Create("ImageSize", typeof (double), typeof (ImageButton), defaultValue: 0.0, defaultBindingMode: global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, ImageSizePropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		/// <summary>
		/// Applies one value to both width and height, giving a square size request. For example,
		/// 24 gives 24 by 24, and a later SetImageWidth or SetImageHeight changes only one side.
		/// </summary>
		static void ImageSizePropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			var view = (ImageButton)bindable;

			view.Image.WidthRequest = (double)newvalue;
			view.Image.HeightRequest = (double)newvalue;
		}

		public static readonly global::Xamarin.Forms.BindableProperty AlignmentProperty = global::Xamarin.Forms.BindableProperty.Create("Alignment", typeof (string), typeof (ImageButton), (object)null, global::Xamarin.Forms.BindingMode.OneWay, (global::Xamarin.Forms.BindableProperty.ValidateValueDelegate)null, AlignmentPropertyChanged, (global::Xamarin.Forms.BindableProperty.BindingPropertyChangingDelegate)null, (global::Xamarin.Forms.BindableProperty.CoerceValueDelegate)null, (global::Xamarin.Forms.BindableProperty.CreateDefaultValueDelegate)null);

		static void AlignmentPropertyChanged(global::Xamarin.Forms.BindableObject bindable, object oldvalue, object newvalue)
		{
			var view = (ImageButton)bindable;
			global::Xamarin.Forms.LayoutOptions horizontalOptions;
			global::Xamarin.Forms.TextAlignment alignment;

			// Matching is exact and case-sensitive, so only "Start", "Center" and "End" are
			// recognised. Null or any other spelling, such as "center", falls back to Start.
			switch (newvalue as string)
			{
				case "Start":
					horizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
					alignment = global::Xamarin.Forms.TextAlignment.Start;

					break;

				case "Center":
					horizontalOptions = global::Xamarin.Forms.LayoutOptions.Center;
					alignment = global::Xamarin.Forms.TextAlignment.Center;

					break;

				case "End":
					horizontalOptions = global::Xamarin.Forms.LayoutOptions.End;
					alignment = global::Xamarin.Forms.TextAlignment.End;

					break;

				default:
					horizontalOptions = global::Xamarin.Forms.LayoutOptions.Start;
					alignment = global::Xamarin.Forms.TextAlignment.Start;
					break;
			}
			// The same layout option goes to the whole control and to both children. The label's
			// text alignment is set to match, so a wrapped caption lines up with the image.
			view.HorizontalOptions = horizontalOptions;
			view.Image.HorizontalOptions = horizontalOptions;
			view.Label.HorizontalOptions = horizontalOptions;
			view.Label.HorizontalTextAlignment = alignment;
		}
	}
}
