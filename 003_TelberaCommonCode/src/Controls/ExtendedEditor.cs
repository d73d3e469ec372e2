/*
 * An Editor that also implements IEntry, forwarding each interface member to the Editor's own
 * property, event or method. Code that holds an IEntry can therefore size, lay out, bind and
 * listen to it like other entries. Each text change invalidates its measure, so the layout can
 * resize it as text is added.
 */
using System;
using Telbera.Common.Extensions;
using Xamarin.Forms;

namespace Telbera.Common.Controls;

public class ExtendedEditor : Editor, IEntry
{
    /// <summary>
    ///     Indicates whether the editor should be focused
    /// </summary>
    public bool SetFocus { get; set; }
    /// <summary>
    /// BorderColor, BorderThickness and CornerRadius, like SetFocus, are plain auto-properties
    /// rather than bindable properties. A binding cannot target them, and changing them raises no
    /// change notification.
    /// </summary>
    public Color BorderColor { get; set; }
    public int BorderThickness { get; set; }
    public int CornerRadius { get; set; }
    public ExtendedEditor()
    {
        BackgroundColor = Color.Transparent;
        TextColor = Color.Black;
        MinimumHeightRequest = Functions.OnPlatform(40, 40, 100);
        // Without this, an editor whose height depends on its content would keep its first
        // measured size while the text grows or shrinks.
        TextChanged += (sender, args) => InvalidateMeasure();
    }

    double IEntry.HeightRequest { get { return HeightRequest; } set { HeightRequest = value; } }

    double IEntry.WidthRequest { get { return WidthRequest; } set { WidthRequest = value; } }

    /// <summary>
    /// Adding a handler through IEntry subscribes it to the Editor's own TextChanged, so it also
    /// receives the changes that trigger the measure invalidation above.
    /// </summary>
    event EventHandler<TextChangedEventArgs>? IEntry.TextChanged { add { TextChanged += value; } remove { TextChanged -= value; } }

    event EventHandler<FocusEventArgs>? IEntry.Focused { add { Focused += value; } remove { Focused -= value; } }

    void IEntry.SetBinding(BindableProperty targetProperty, BindingBase binding)
    {
        SetBinding(targetProperty, binding);
    }

    void IEntry.SetDynamicResource(BindableProperty property, string key)
    {
        SetDynamicResource(property, key);
    }

    LayoutOptions IEntry.HorizontalOptions { get { return HorizontalOptions; } set { HorizontalOptions = value; } }

    LayoutOptions IEntry.VerticalOptions { get { return VerticalOptions; } set { VerticalOptions = value; } }

    private void OnEditorTextChanged(object sender, TextChangedEventArgs args)
    {
        InvalidateMeasure();
    }

}
