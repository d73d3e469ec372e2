/*
 * Bundles a client's configuration, its app list, app version info, applications and a
 * service-mode flag into one data object with no logic.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.General.Collection
{
    public class WelralinAppConfigs
    {
        public ClientItem ClientConfigs { get; set; }
        /// <summary>
        /// The list properties have no initialiser, so each stays null until assigned.
        /// </summary>
        public List<WelralinAppItem> AppList { get; set; }

        public List<SMAppVersionInfo> AppVersions { get; set; }

        public List<Models.Items.ApplicationItem> Applications { get; set; }

        public bool IsServiceMode { get; set; }
    }    
}
