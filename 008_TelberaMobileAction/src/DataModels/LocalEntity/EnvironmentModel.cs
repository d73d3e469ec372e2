using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DataModels.LocalEntity
{
    /// <summary>
    /// The signed-in environment (cloud server, system id and user) with its settings; its apps
    /// hang off it and are deleted with it.
    /// </summary>
    public class EnvironmentModel
    {
        public Guid Id { get; set; }
        public string AppOwner { get; set; }
        public string AuthProperties { get; set; }
        public string AuthType { get; set; }
        public string CloudServer { get; set; }
        public string CustomerName { get; set; }
        public string DatabaseVersion { get; set; }
        public string FontName { get; set; }
        public bool HideSSO { get; set; }
        public bool HideSettings { get; set; }
        public string IFSVersion { get; set; }
        public short IsEnvironmentActive { get; set; }
        public bool IsServiceMode { get; set; }
        public string LanguageCode { get; set; }
        public long LanguageVersion { get; set; }
        public string MainTitle { get; set; }
        public int MenuFontSize { get; set; }
        public string SystemId { get; set; }
        public string UserName { get; set; }

        public List<AddoAppItem> AddoAppItems { get; set; }
    }
}
