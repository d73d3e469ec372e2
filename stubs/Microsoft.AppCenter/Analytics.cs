// Stand-in for Microsoft.AppCenter.Analytics, which is not served: events go to the AppCenter log.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>
    /// Usage events.
    /// </summary>
    public static class Analytics
    {
        private static bool enabled = true;

        /// <summary>
        /// Writes the event, unless analytics has been turned off.
        /// </summary>
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            if (enabled)
            {
                AppCenter.Write("event " + name, properties);
            }
        }

        /// <summary>
        /// Turns the events on or off for the calls that follow.
        /// </summary>
        public static Task SetEnabledAsync(bool enabled)
        {
            Analytics.enabled = enabled;
            return Task.CompletedTask;
        }
    }
}
