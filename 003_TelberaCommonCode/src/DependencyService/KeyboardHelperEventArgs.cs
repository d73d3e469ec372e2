using System;

namespace Telbera.Common.DependencyService
{
    /// <summary>
    /// Whether the on-screen keyboard is shown, and its height.
    /// </summary>
    public class KeyboardHelperEventArgs : EventArgs
    {
        public KeyboardHelperEventArgs(bool visible, double height)
        {
            Visible = visible;
            Height = height;
        }

        public bool Visible { get; private set; }

        public double Height { get; private set; }
    }
}
