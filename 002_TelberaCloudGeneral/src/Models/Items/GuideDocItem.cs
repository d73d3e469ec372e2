/*
 * Holds a guide document attached to an environment: its GUID id, a required title, the raw file
 * bytes in BINARY with their file name, document version, work state and system id, plus a
 * ReturnValue for reporting an action's outcome.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Telbera.Cloud.General.Models.Items
{
    public class GuideDocItem : IItemBase
    {
        public Guid DOC_ID { get; set; }

        public int EnvironmentId { get; set; }

        [Required]
        [Display(Name = "Title")]
        [StringLength(200)]
        public string TITLE { get; set; }

        public byte[] BINARY { get; set; }

        [Display(Name = "File Name")]
        [StringLength(200)]
        public string FILENAME { get; set; }

        [Display(Name = "Docuemnet Version")]
        [StringLength(200)]
        public string DocVersion { get; set; }

        [Display(Name = "Work State")]
        [StringLength(200)]
        public string WorkState { get; set; }

        [Display(Name = "System Id")]
        public string SystemId { get; set; }

        public ReturnValue ActionReturn { get; set; } = new ReturnValue();
    }
}
