/*
 * Describes one page of an application: names, titles, help text, font settings, flags, and
 * free-form BackEndLogic and PageProperty strings. It links to its Application and its PageType.
 * Its layout nests as PageRows, and each row holds PageColumns.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class ApplicationPage
    {
        public ApplicationPage()
        {
            // Starting the sets empty lets callers add rows and objects to a new page without a
            // null check. A HashSet skips an item it already holds.
            this.PageRows = new HashSet<PageRow>();
            this.PresentationObjects = new HashSet<PresentationObject>();
        }

        public long Id { get; set; }
        public System.Guid PageGuidId { get; set; }
        public long ApplicationId { get; set; }
        public string PageName { get; set; }
        public string PageTitle { get; set; }
        public string PageTitle2 { get; set; }
        public int PageTypeId { get; set; }
        public string BackEndLogic { get; set; }
        public bool MainPage { get; set; }
        public string PageHelp { get; set; }
        public short DbOption { get; set; }
        public int PageFontSize { get; set; }
        public bool FontSizeOption { get; set; }
        public byte PageActive { get; set; }
        public string PageProperty { get; set; }

        public virtual Application Application { get; set; }
        public virtual PageType PageType { get; set; }
        public virtual ICollection<PageRow> PageRows { get; set; }
        public virtual ICollection<PresentationObject> PresentationObjects { get; set; }
    }
}
