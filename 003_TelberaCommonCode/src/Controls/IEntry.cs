/*
 * Describes what an entry-style text control exposes, so code can drive it without knowing its
 * concrete type: sizing and layout options, text, placeholder and font styling, border styling,
 * focus control and events, and binding hooks.
 */
using System;
using Xamarin.Forms;

namespace Telbera.Common.Controls
{
    public interface IEntry
    {
        double HeightRequest { get; set; }
        double WidthRequest { get; set; }
        string Placeholder { get; set; }
        Color BackgroundColor { get; set; }
        Color PlaceholderColor { get; set; }
        double FontSize { get; set; }
        Color TextColor { get; set; }
        string Text { get; set; }
        bool SetFocus { get; set; }
        FontAttributes FontAttributes { get; set;}
        public bool Focus();
        public void Unfocus();
        string AutomationId { get; set; }
        event EventHandler<TextChangedEventArgs> TextChanged;
        event EventHandler<FocusEventArgs> Focused;
        /// <summary>
        /// These two signatures match BindableObject.SetBinding and Element.SetDynamicResource, so
        /// a Xamarin.Forms control subclass meets them with no extra code.
        /// </summary>
        void SetBinding(BindableProperty targetProperty, BindingBase binding);
        void SetDynamicResource(BindableProperty property, string key);
        LayoutOptions HorizontalOptions { get; set; }
        LayoutOptions VerticalOptions { get; set; }
        Color BorderColor { get; set; }
        int BorderThickness { get; set; }
        int CornerRadius { get; set; }
    }
}
