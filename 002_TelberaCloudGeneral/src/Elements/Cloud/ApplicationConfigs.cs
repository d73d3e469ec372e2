/*
 * Display configuration for one application: numeric and optional Guid identity, name, font size,
 * main page with its title and alignment, sort order, optional parent id, version, and the pages
 * and presentation objects that belong to it.
 */
using System;
using System.Collections.Generic;
using Telbera.MobileAction.DAL;

namespace Telbera.Cloud.General.Elements.Cloud
{
    public class ApplicationConfigs
    {
        public long ApplicationId { get; set; }
        public Guid? AppGuidId { get; set; }
        public string ApplicationName { get; set; }
        public int FontSize { get; set; }
        public string MainPageTitle { get; set; }
        public short AppsSort { get; set; }
        public Guid? MainPage  { get; set; }
        public long? ParentId { get; set; }
        public long AppVersion { get; set; }
        public List<PageConfigs> Pages { get; set; }
        public ICollection<PresentationObject> PresentationObjects { get; set; }
        public string PageTitleAlignment { get; set; }
    }
}
