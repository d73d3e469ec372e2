/*
 * Holds one library document record: a Guid id, a required title, the file content both as a byte
 * array and as a string, a file name, class, format and work state, an environment, and lists of
 * PDF fields, questions and evaluations. The setters for file name, class, format and work state
 * pass values through SafeTrim, while the title is stored as given. Each list, Environment and
 * ActionReturn starts non-null on a new instance, so callers can add to them at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Telbera.Cloud.General.Models.Items
{
    public class LibraryItem : IItemBase
    {
        private string _fileName;
        private string _docClass;
        private string _docFormat;
        private string _workState;

        public Guid Id { get; set; }

        /// <summary>
        /// Required and StringLength are read by validators and display code; assigning an empty or
        /// over-long title here raises no error.
        /// </summary>
        [Required]
        [Display(Name = "Title")]
        [StringLength(200)]
        public string TITLE { get; set; }

        public byte[] BINARY { get; set; }
        public string BinaryString { get; set; }

        [Display(Name = "PDF")]
        public string FILENAME
        {
            get { return _fileName; }
            set => _fileName = value.SafeTrim();
        }

        public bool IsFileUploaded { get; set; }

        [Display(Name = "Class Name")]
        [StringLength(200)]
        public string DocClass
        {
            get { return _docClass; }
            set => _docClass = value.SafeTrim();
        }

        [Display(Name = "Format")]
        [StringLength(200)]
        public string DocFormat
        {
            get { return _docFormat; }
            set => _docFormat = value.SafeTrim();
        }

        [Display(Name = "Work State")]
        [StringLength(30)]
        public string WorkState
        {
            get { return _workState; }
            set => _workState = value.SafeTrim();
        }

        /// <summary>
        /// IdEnvironment is a separate int that this class never syncs with Environment, so the two
        /// can disagree.
        /// </summary>
        public int IdEnvironment { get; set; }
        public EnvironmentItem Environment { get; set; } = new EnvironmentItem();
        /// <summary>
        /// WorkStates starts with two fixed entries, but WorkState itself is not checked against
        /// this list here, only limited to 30 characters by its attribute.
        /// </summary>
        public List<string> WorkStates { get; set; } = new List<string> {"Work in progress", "Approved"};
        public List<string> PdfFields { get; set; } = new List<string>();
        public List<QuestionItem> Questions { get; set; } = new List<QuestionItem>();
        public List<EvaluationItem> Evaluations { get; set; } = new List<EvaluationItem>();
        public ReturnValue ActionReturn { get; set; } = new ReturnValue();
    }
}
