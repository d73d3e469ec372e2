/*
 * Android implementation of IKeyboardHelper that exposes a KeyboardChanged event for shared code
 * to subscribe to.
 */
using System;
using Telbera.Common.Extensions;
using Telbera.Common.DependencyService;
using View = global::Android.Views.View;
using Android.Graphics;
using Android.Graphics.Drawables;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using AndroidApp = Android.App.Application;

namespace Telbera.Common.Droid.DependencyService
{
    public class KeyboardHelper : IKeyboardHelper
    {
        /// <summary>
        /// The field stays null until a handler subscribes, so any code raising it must null-check
        /// first.
        /// </summary>
        public event EventHandler<KeyboardHelperEventArgs> KeyboardChanged;
    }
}
