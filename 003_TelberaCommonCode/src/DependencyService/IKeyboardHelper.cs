using System;

namespace Telbera.Common.DependencyService
{
    /// <summary>
    /// The platform's on-screen keyboard: tells when it shows, hides or changes height.
    /// </summary>
    public interface IKeyboardHelper
    {
        event EventHandler<KeyboardHelperEventArgs> KeyboardChanged;
    }
}
