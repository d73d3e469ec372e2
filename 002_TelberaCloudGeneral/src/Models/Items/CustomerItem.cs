/*
 * Holds a customer's id and trimmed name, with annotations for validation and display, and a
 * ReturnValue that starts non-null for reporting an action's outcome.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Telbera.Cloud.General.Models.Items
{
    public class CustomerItem : IItemBase
    {
        private string _customerName;

        [Key]
        public int Id { get; set; }

        [Display(Name = "Customer Name")]
        [Required]
        [MaxLength(50)]
        public string CustomerName { get => _customerName; set => _customerName = value.SafeTrim(); }

        public ReturnValue ActionReturn { get; set; } = new ReturnValue();
    }
}
