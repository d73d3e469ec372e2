/*
 * Holds one question record: a Guid id, a second Guid IdLibrary, a required map field, map text,
 * question text, an int SEQ, and texts for the Yes and No options. Each string setter passes its
 * value through SafeTrim. ActionReturn starts as a new ReturnValue, so it is never null on a fresh
 * instance.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Telbera.Cloud.General.Models.Items
{
    public class QuestionItem : IItemBase
    {
        private string _map_Field;
        private string _map_Text;
        private string _question;
        private string _optionYes;
        private string _optionNo;

        public Guid Id { get; set; }
        public Guid IdLibrary { get; set; }

        /// <summary>
        /// Required and StringLength(200) are checked by validators, not by this setter.
        /// </summary>
        [Required]
        [Display(Name = "Map Field")]
        [StringLength(200)]
        public string MAP_FIELD
        {
            get { return _map_Field; }
            set => _map_Field = value.SafeTrim();
        }

        [Display(Name = "Map Text")]
        [StringLength(200)]
        public string MAP_TEXT
        {
            get { return _map_Text; }
            set => _map_Text = value.SafeTrim();
        }

        [Display(Name = "Question")]
        [StringLength(200)]
        public string QUESTION
        {
            get { return _question; }
            set => _question = value.SafeTrim();
        }

        public int SEQ { get; set; }

        [Display(Name = "If Option 'Yes'")]
        public string OptionYes
        {
            get { return _optionYes; }
            set => _optionYes = value.SafeTrim();
        }

        [Display(Name = "If Option 'No'")]
        public string OptionNo
        {
            get { return _optionNo; }
            set => _optionNo = value.SafeTrim();
        }

        public ReturnValue ActionReturn { get; set; } = new ReturnValue();
    }
}
