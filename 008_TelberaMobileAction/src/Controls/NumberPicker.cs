using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// The entry of a number box tool: a numeric keyboard.
    /// </summary>
    public class NumberPicker : Entry
    {
        public NumberPicker()
        {
            Keyboard = Keyboard.Numeric;
        }
    }
}
