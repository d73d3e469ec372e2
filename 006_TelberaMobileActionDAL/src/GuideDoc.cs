/*
 * Stores a guide document as a title, file name, raw bytes, version and work-state text, with a
 * nullable UploadByAdmin flag. Environment keeps a GuideDocs collection too, so documents and
 * environments link many to many.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class GuideDoc
    {
        public GuideDoc()
        {
             this.Environments = new HashSet<Environment>();
        }
    
        public int Id { get; set; }
        public string Title { get; set; }
        public byte[] Binary { get; set; }
        public string FileName { get; set; }
        public string DocVersion { get; set; }
        public string WorkState { get; set; }
        public Nullable<bool> UploadByAdmin { get; set; }
    
        public virtual ICollection<Environment> Environments { get; set; }
    }
}
