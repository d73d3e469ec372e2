/*
 * Models one environment of a customer: system id, version, font, menu and title settings, a
 * service-mode switch and message, a theme choice, and an authentication type and properties. It
 * sits between Customer and the content beneath it. It holds applications and risk libraries. It
 * shares presentation objects, users and guide documents, and each of those classes keeps a
 * collection of environments in return.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class Environment
    {
        public Environment()
        {
            this.Applications = new HashSet<Application>();
            this.RiskLibraries = new HashSet<RiskLibrary>();
            this.PresentationObjects = new HashSet<PresentationObject>();
            this.AspUsers = new HashSet<AspUser>();
            this.GuideDocs = new HashSet<GuideDoc>();
        }

        public int Id { get; set; }
        public string SystemId { get; set; }
        public int CustomerId { get; set; }
        public int IfsVersionId { get; set; }
        public int FontId { get; set; }
        public bool HideSSO { get; set; }
        public string AppOwner { get; set; }
        public bool HideSettings { get; set; }
        public string MainTitle { get; set; }
        public bool ServiceMode { get; set; }
        public int MenuFontSize { get; set; }
        public byte EnvironmentActive { get; set; }
        /// <summary>
        /// ThemeId is nullable, unlike CustomerId and IfsVersionId, so an environment may have no
        /// theme value.
        /// </summary>
        public Nullable<int> ThemeId { get; set; }
        public bool LandscapeModeMenuVisible { get; set; }
        public string ServiceModeMessage { get; set; }
        public string AuthType { get; set; }
        public string AuthProperties { get; set; }

        public virtual ICollection<Application> Applications { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual IfsVersion IfsVersion { get; set; }
        public virtual ICollection<RiskLibrary> RiskLibraries { get; set; }
        public virtual ICollection<PresentationObject> PresentationObjects { get; set; }
        public virtual ICollection<AspUser> AspUsers { get; set; }
        public virtual Theme Theme { get; set; }
        public virtual ICollection<GuideDoc> GuideDocs { get; set; }
    }
}
