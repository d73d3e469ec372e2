using Telbera.Common.Controls;
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// Label that shows the value of an action's details; the platform renderer runs Command on a
    /// click and LongCommand on a long click.
    /// </summary>
    public class ActionDetailsLabel : LongClickLabel
    {
        public static readonly BindableProperty ValueTextProperty = BindableProperty.Create(nameof(ValueText), typeof(string), typeof(ActionDetailsLabel), null,
            propertyChanged: (bindable, oldValue, newValue) => ((ActionDetailsLabel)bindable).Text = (string)newValue);

        public string ValueText
        {
            get => (string)GetValue(ValueTextProperty);
            set => SetValue(ValueTextProperty, value);
        }
    }
}
