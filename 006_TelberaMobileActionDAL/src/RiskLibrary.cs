/*
 * Stores one risk library document for an environment: title, file name, raw bytes, class, format,
 * work state, active flag, sort value and its own Guid. Its Evaluations and Questions sets start
 * empty in the constructor and hold the items that point back to it.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class RiskLibrary
    {
        public RiskLibrary()
        {
            this.Evaluations = new HashSet<Evaluation>();
            this.Questions = new HashSet<Question>();
        }

        public long Id { get; set; }
        public System.Guid LibraryGuidId { get; set; }
        public string Title { get; set; }
        public byte[] Binary { get; set; }
        public string FileName { get; set; }
        public string DocClass { get; set; }
        public string DocFormat { get; set; }
        public string WorkState { get; set; }
        public int EnvironmentId { get; set; }
        public byte LibraryActive { get; set; }
        public short LibrarySort { get; set; }

        public virtual Environment Environment { get; set; }
        public virtual ICollection<Evaluation> Evaluations { get; set; }
        public virtual ICollection<Question> Questions { get; set; }
    }
}
