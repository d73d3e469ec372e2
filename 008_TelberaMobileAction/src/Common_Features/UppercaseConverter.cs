/*
 * One-way converter that upper-cases strings with invariant rules and ignores the culture
 * argument. Other values, including null, pass through unchanged, and ConvertBack throws, so
 * two-way bindings cannot write back.
 */
using System;
using Xamarin.Forms;
namespace Telbera.MobileAction.Common_Features
{
internal class UppercaseConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value is string text)
            return text.ToUpperInvariant();

        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
}
