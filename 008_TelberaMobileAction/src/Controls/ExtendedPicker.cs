/*
 * Picker whose font size starts at 16 and is also exposed as a single-precision float.
 */
using System;
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    public class ExtendedPicker : Picker
    {
        public float NativeFontSize
        {
            get { return Convert.ToSingle(FontSize); }
        }

        public ExtendedPicker()
        {
            FontSize = 16;
        }
    }
}
