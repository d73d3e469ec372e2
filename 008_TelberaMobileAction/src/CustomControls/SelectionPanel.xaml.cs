/*
 * A grid row with a title label, a subtitle label and a toggle named Checkbox, whose six bindable
 * properties push their values into those child controls through property-changed callbacks. Value
 * runs both ways: toggling Checkbox writes Value, and setting Value sets Checkbox.IsToggled.
 * Command and CommandParameter together drive one tap recognizer on the whole panel, so tapping
 * anywhere on it runs Command with CommandParameter.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Telbera.MobileAction.Code;

namespace Telbera.MobileAction.Controls.CustomControls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SelectionPanel : Grid
{
    /// <summary>
    /// The Command and CommandParameter callbacks each read the other property's current value.
    /// Whichever is set last, the single recognizer ends up holding both.
    /// </summary>
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(SelectionPanel), null, BindingMode.OneWay, null, CommandPropertyChanged);

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(SelectionPanel), null, BindingMode.OneWay, null, CommandParameterPropertyChanged);

    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(SelectionPanel), null, BindingMode.OneWay, null, TitlePropertyChanged);

    public static readonly BindableProperty SubtitleProperty =
        BindableProperty.Create(nameof(Subtitle), typeof(string), typeof(SelectionPanel), null, BindingMode.OneWay, null, SubtitlePropertyChanged);

    /// <summary>
    /// Two-way, so a toggle made by the user flows back to a bound source. The default of false
    /// matches an untoggled Checkbox.
    /// </summary>
    public static readonly BindableProperty ValueProperty =
        BindableProperty.Create(nameof(Value), typeof(bool), typeof(SelectionPanel), false, BindingMode.TwoWay, null, ValuePropertyChanged);

    /// <summary>
    /// Defaults to true, so the toggle shows unless a caller turns it off.
    /// </summary>
    public static readonly BindableProperty ShowCheckBoxProperty =
        BindableProperty.Create(nameof(ShowCheckBox), typeof(bool), typeof(SelectionPanel), true, BindingMode.OneWay, null, ShowCheckBoxPropertyChanged);

    public SelectionPanel()
    {
        InitializeComponent();

        // Copies the toggle's new state into Value. This starts no endless loop, because setting
        // Value to the value it already holds raises no change callback.
        Checkbox.Toggled += (sender, args) => { Value = args.Value; };
        // The colour is read once, when the panel is built.
        BackgroundColor = Code.Application.Instance.MenuItemBackgroundColor;
    }

    public System.Windows.Input.ICommand Command
    {
        get
        {
            return (System.Windows.Input.ICommand)GetValue(CommandProperty);
        }
        set
        {
            SetValue(CommandProperty, value);
        }
    }

    public object CommandParameter
    {
        get
        {
            return (object)GetValue(CommandParameterProperty);
        }
        set
        {
            SetValue(CommandParameterProperty, value);
        }
    }

    public string Title
    {
        get
        {
            return (string)GetValue(TitleProperty);
        }
        set
        {
            SetValue(TitleProperty, value);
        }
    }

    public string Subtitle
    {
        get
        {
            return (string)GetValue(SubtitleProperty);
        }
        set
        {
            SetValue(SubtitleProperty, value);
        }
    }

    public bool Value
    {
        get
        {
            return (bool)GetValue(ValueProperty);
        }
        set
        {
            SetValue(ValueProperty, value);
        }
    }

    public bool ShowCheckBox
    {
        get
        {
            return (bool)GetValue(ShowCheckBoxProperty);
        }
        set
        {
            SetValue(ShowCheckBoxProperty, value);
        }
    }

    static void CommandPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var control = (SelectionPanel)bindable;
        var tapGestureRecognizer = new TapGestureRecognizer
        {
            Command = (System.Windows.Input.ICommand)newvalue,
            CommandParameter = control.CommandParameter
        };
        // Clearing first leaves exactly one tap recognizer on the panel. This also removes any
        // recognizer added to it elsewhere.
        control.GestureRecognizers.Clear();
        control.GestureRecognizers.Add(tapGestureRecognizer);
    }

    static void CommandParameterPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var control = (SelectionPanel)bindable;
        var tapGestureRecognizer = new TapGestureRecognizer
        {
            Command = control.Command,
            CommandParameter = newvalue
        };
        // Same rebuild as in CommandPropertyChanged, so the older recognizer holding the stale
        // parameter is dropped.
        control.GestureRecognizers.Clear();
        control.GestureRecognizers.Add(tapGestureRecognizer);
    }

    static void TitlePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var control = (SelectionPanel)bindable;
        string text = (string)newvalue;
        control.TitleLabel.Text = text;
        // A null or empty title hides the label instead of showing a blank line. For example,
        // setting Title to "" sets Text to "" and IsVisible to false.
        control.TitleLabel.IsVisible = !string.IsNullOrEmpty(text);
    }

    static void SubtitlePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var control = (SelectionPanel)bindable;
        string text = (string)newvalue;
        control.SubtitleLabel.Text = text;
        control.SubtitleLabel.IsVisible = !string.IsNullOrEmpty(text);
    }

    static void ValuePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var control = (SelectionPanel)bindable;
        // Setting IsToggled raises Toggled, which writes the same value back to Value. That write
        // ends the round trip.
        control.Checkbox.IsToggled = (bool)newvalue;
    }

    static void ShowCheckBoxPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var control = (SelectionPanel)bindable;
        control.Checkbox.IsVisible = (bool)newvalue;
    }
}
