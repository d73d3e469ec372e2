using System;
using Telbera.Common.DependencyService;

namespace Telbera.Common.Code
{
    /// <summary>
    /// The on-screen keyboard's changes, as the platform's IKeyboardHelper reports them; nothing
    /// is reported where the platform registers none.
    /// </summary>
    public static class KeyboardCommonHelper
    {
        private static IKeyboardHelper KeyboardHelper => Xamarin.Forms.DependencyService.Get<IKeyboardHelper>();

        public static event EventHandler<KeyboardHelperEventArgs> KeyboardChanged
        {
            add
            {
                var helper = KeyboardHelper;
                if (helper != null)
                {
                    helper.KeyboardChanged += value;
                }
            }
            remove
            {
                var helper = KeyboardHelper;
                if (helper != null)
                {
                    helper.KeyboardChanged -= value;
                }
            }
        }
    }
}
