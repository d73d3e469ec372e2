/*
 * Holds one evaluation question of a library, identified by GUIDs, with its field mapping,
 * question text, type, sequence, yes/no option texts, back-end logic and element text. Each text
 * setter passes the value through SafeTrim, and EvaluationTypes lists the EvaluationType names for
 * choosing TYPE.
 */
using Telbera.Cloud.General.Elements.Static;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Telbera.Cloud.General.Models.Items
{
    public class EvaluationItem : IItemBase
    {
        private string _map_Field;
        private string _map_Text;
        private string _question;
        private string _type;
        private bool? _placeHolderShow;
        private string _optionYes;
        private string _optionNo;
        private string _backEndLogic;
        private string _elementText;

        public Guid Id { get; set; }

        public Guid IdLibrary { get; set; }

        [Required]
        [Display(Name = "Map Field")]
        [StringLength(200)]
        public string MAP_FIELD { get => _map_Field; set => _map_Field = value.SafeTrim(); }

        [Display(Name = "Map Text")]
        [StringLength(200)]
        public string MAP_TEXT { get => _map_Text; set => _map_Text = value.SafeTrim(); }

        [Display(Name = "Question")]
        public string QUESTION { get => _question; set => _question = value.SafeTrim(); }

        [Display(Name = "Type")]
        public string TYPE { get => _type; set => _type = value.SafeTrim(); }

        public int SEQ { get; set; }

        /// <summary>
        /// A null assignment is stored as false, so the getter returns null only while the property
        /// has never been set.
        /// </summary>
        public bool? PlaceHolderShow { get => _placeHolderShow; set => _placeHolderShow = value ?? false; }

        [Display(Name = "If Option 'Yes'")]
        public string OptionYes { get => _optionYes; set => _optionYes = value.SafeTrim(); }

        [Display(Name = "If Option 'No'")]
        public string OptionNo { get => _optionNo; set => _optionNo = value.SafeTrim(); }

        [Display(Name = "If Option 'No'")]
        public string BackEndLogic { get => _backEndLogic; set => _backEndLogic = value.SafeTrim(); }

        [Display(Name = "Element Text")]
        [StringLength(200)]
        public string ElementText { get => _elementText; set => _elementText = value.SafeTrim(); }

        public List<string> EvaluationTypes => CustomEnums.GetEnumAsList<EvaluationType>();

        /// <summary>
        /// Starts as a fresh ReturnValue so callers can record results without a null check.
        /// </summary>
        public ReturnValue ActionReturn { get; set; } = new ReturnValue();
    }
}
