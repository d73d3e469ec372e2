/*
 * Describes a presentation object by a string id, a description and an active byte. It can be tied
 * to many applications, environments and pages at once. Each of those classes keeps a
 * PresentationObjects collection in return, so every link is many to many.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class PresentationObject
    {
        public PresentationObject()
        {
            this.Applications = new HashSet<Application>();
            this.Environments = new HashSet<Environment>();
            this.ApplicationPages = new HashSet<ApplicationPage>();
        }
    
        public long Id { get; set; }
        public string PresObjectId { get; set; }
        public string PresObjectDescription { get; set; }
        public byte PresObjectActive { get; set; }
    
        public virtual ICollection<Application> Applications { get; set; }
        public virtual ICollection<Environment> Environments { get; set; }
        public virtual ICollection<ApplicationPage> ApplicationPages { get; set; }
    }
}
