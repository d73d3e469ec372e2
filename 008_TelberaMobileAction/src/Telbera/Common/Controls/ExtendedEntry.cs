using Xamarin.Forms;

namespace Telbera.Common.Controls
{
    /// <summary>
    /// Extending the default entry control to allow setting the focus.
    /// </summary>
    public class ExtendedEntry : Entry
    {
        /// <summary>
        /// Gets or sets whether to set focus on the control.
        /// </summary>
        public bool SetFocus { get; set; }
    }
}
