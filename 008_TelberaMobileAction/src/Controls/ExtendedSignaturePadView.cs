/*
 * Signature pad whose strokes are black unless changed after construction.
 */
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    public class ExtendedSignaturePadView : SignaturePad.Forms.SignaturePadView
    {
        public ExtendedSignaturePadView()
        {
            StrokeColor = Color.Black;
        }
    }
}
