using Telbera.MobileAction.Code;
using Xamarin.Forms;

namespace Telbera.MobileAction.Controls
{
    /// <summary>
    /// The button of a GPS tool: shows the position taken, or its button text when there is none.
    /// </summary>
    public class GpsPositionTool : Button
    {
        public GpsTool GpsTool { get; set; }

        public void ClearGpsPosition()
        {
            if (GpsTool != null)
            {
                GpsTool.IsSelected = false;
                Text = GpsTool.ButtonText;
            }
        }
    }
}
