/*
 * A label that runs a bound command when tapped, by keeping one TapGestureRecognizer in step with
 * its Command and CommandParameter properties. When either property changes, the recognizer is
 * rebuilt from the new value plus the other property's current value, and it replaces every
 * recognizer the label had. LongCommand and its parameter are kept as bindable properties
 * alongside.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace Telbera.Common.Controls;

public class LongClickLabel : Label
{
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(LongClickLabel), null, BindingMode.OneWay, null, CommandPropertyChanged);

    public static readonly BindableProperty CommandParameterProperty =
        BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(LongClickLabel), null, BindingMode.OneWay, null, CommandParameterPropertyChanged);

    public static readonly BindableProperty LongCommandProperty =
        BindableProperty.Create(nameof(LongCommand), typeof(ICommand), typeof(LongClickLabel), null, BindingMode.OneWay, null, LongCommandPropertyChanged);

    public static readonly BindableProperty LongCommandParameterProperty =
        BindableProperty.Create(nameof(LongCommandParameter), typeof(object), typeof(LongClickLabel), null, BindingMode.OneWay, null, LongCommandParameterPropertyChanged);

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public object CommandParameter
    {
        get => GetValue(CommandParameterProperty);
        set => SetValue(CommandParameterProperty, value);
    }

    public ICommand LongCommand
    {
        get => (ICommand)GetValue(LongCommandProperty);
        set => SetValue(LongCommandProperty, value);
    }

    public object LongCommandParameter
    {
        get => GetValue(LongCommandParameterProperty);
        set => SetValue(LongCommandParameterProperty, value);
    }

    /// <summary>
    /// Pairs the new command with the current CommandParameter. If XAML sets Command first, this
    /// recognizer carries a null parameter. The later CommandParameter change then rebuilds it with
    /// both values, so the final result does not depend on the order the two are set.
    /// </summary>
    private static void CommandPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var control = (LongClickLabel)bindable;

        var tapGestureRecognizer = new TapGestureRecognizer
        {
            Command = (ICommand)newvalue,
            CommandParameter = control.CommandParameter
        };
        // Clearing first leaves exactly one recognizer. Without it, each property change would
        // stack another tap recognizer, and one tap would also invoke stale commands. It also
        // drops any recognizer attached to the label elsewhere.
        control.GestureRecognizers.Clear();
        control.GestureRecognizers.Add(tapGestureRecognizer);
    }

    /// <summary>
    /// Mirrors the command callback: it keeps the current Command and swaps in the new parameter.
    /// </summary>
    private static void CommandParameterPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var control = (LongClickLabel)bindable;

        var tapGestureRecognizer = new TapGestureRecognizer
        {
            Command = control.Command,
            CommandParameter = newvalue
        };
        control.GestureRecognizers.Clear();
        control.GestureRecognizers.Add(tapGestureRecognizer);
    }

    private static void LongCommandPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var control = (LongClickLabel)bindable;
        control.LongCommand = (ICommand)newvalue;
    }

    private static void LongCommandParameterPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
    {
        var control = (LongClickLabel)bindable;
        control.LongCommandParameter = newvalue;
    }
}
