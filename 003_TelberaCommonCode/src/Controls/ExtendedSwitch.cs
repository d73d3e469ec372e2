/*
 * Adds two string bindable properties, YesText and NoText, to the Xamarin.Forms Switch.
 */
using Xamarin.Forms;

namespace Telbera.Common.Controls;

public class ExtendedSwitch : Switch
{
    /// <summary>
    /// Defaults to null and binds TwoWay by default, so a bound source also receives values set
    /// through the property.
    /// </summary>
    public static readonly BindableProperty YesTextProperty = BindableProperty.Create(nameof(YesText), typeof(string), typeof(ExtendedSwitch), default, BindingMode.TwoWay);

    public static readonly BindableProperty NoTextProperty = BindableProperty.Create(nameof(NoText), typeof(string), typeof(ExtendedSwitch), default, BindingMode.TwoWay);

    /// <summary>
    /// Goes through GetValue and SetValue, so bindings, styles and code all read and write the same
    /// stored value.
    /// </summary>
    public string YesText
    {
        get { return (string)GetValue(YesTextProperty); }
        set { SetValue(YesTextProperty, value); }
    }

    public string NoText
    {
        get { return (string)GetValue(NoTextProperty); }
        set { SetValue(NoTextProperty, value); }
    }

    public ExtendedSwitch()
    {
    
    }
}
