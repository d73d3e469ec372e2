using System.Collections.Generic;
using Telbera.Common.Code;

namespace Telbera.Common.Models
{
    /// <summary>
    /// Lists the login offers.
    /// </summary>
    public static class CommonDictionary
    {
        /// <summary>
        /// The clouds to sign in to, by name: the one whose address the "CloudUrl" setting holds, null
        /// while none is saved.
        /// </summary>
        public static Dictionary<string, string> CloudUrls => new Dictionary<string, string>
        {
            { "Cloud", SettingsService.Instance.LoadSettings("CloudUrl")["CloudUrl"] }
        };
    }
}
