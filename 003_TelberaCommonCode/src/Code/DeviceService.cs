using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using Telbera.Common.Extensions;
using Xamarin.Forms;

namespace Telbera.Common.Code
{
    /// <summary>
    /// The device's network state, the app's version, and mail and phone calls through the
    /// device's own apps.
    /// </summary>
    public class DeviceService
    {
        public static DeviceService Instance { get; } = new DeviceService();

        /// <summary>
        /// True when a network connection is up.
        /// </summary>
        public bool IsOnline => NetworkInterface.GetIsNetworkAvailable();

        /// <summary>
        /// The version of the running app.
        /// </summary>
        public string BundleVersion => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version?.ToString();

        /// <summary>
        /// Opens a new mail to the address in the device's mail app.
        /// </summary>
        public void SendEmail(string address)
        {
            Device.OpenUri(new Uri("mailto:" + address));
        }

        /// <summary>
        /// Opens a new mail in the device's mail app, with the files at the given paths attached.
        /// </summary>
        public void SendEmailNew(string recipients, string subject, string body, List<string> paths)
        {
            var fields = new[] { "subject=" + Uri.EscapeDataString(subject ?? string.Empty), "body=" + Uri.EscapeDataString(body ?? string.Empty) }
                .Concat((paths ?? new List<string>()).Select(p => "attachment=" + Uri.EscapeDataString(p.RemoveFilePrefix())));
            Device.OpenUri(new Uri("mailto:" + recipients?.Replace(" ", string.Empty) + "?" + string.Join("&", fields)));
        }

        /// <summary>
        /// Calls the number with the device's phone app.
        /// </summary>
        public void MakeCall(string phoneNumber)
        {
            Device.OpenUri(new Uri("tel:" + phoneNumber.NormalizePhoneNumber()));
        }
    }
}
