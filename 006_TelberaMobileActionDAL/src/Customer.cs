/*
 * Stores a customer's name, logo bytes, active flag and language settings. It owns the sets of
 * environments, tool types, users, themes and translation texts linked to it.
 * CustomerManager.GetCustomer loads one by Id through MobileActionDbEntities.
 */
using System;
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class Customer
    {
        public Customer()
        {
            this.Environments = new HashSet<Environment>();
            this.CustomToolTypes = new HashSet<CustomToolType>();
            this.AspUsers = new HashSet<AspUser>();
            this.Themes = new HashSet<Theme>();
            this.TranslationTexts = new HashSet<TranslationText>();
        }

        public int Id { get; set; }
        public string CustomerName { get; set; }
        public Byte[] CustomerLogo { get; set; }
        public byte IsActive { get; set; }
        public string LanguageCode { get; set; }
        /// <summary>
        /// LanguageVersion is nullable, so a customer can exist with no version value, and code
        /// reading it must handle null.
        /// </summary>
        public Nullable<long> LanguageVersion { get; set; }
    
        public virtual ICollection<Environment> Environments { get; set; }
        public virtual ICollection<CustomToolType> CustomToolTypes { get; set; }
        public virtual ICollection<AspUser> AspUsers { get; set; }
        public virtual ICollection<Theme> Themes { get; set; }
        public virtual ICollection<TranslationText> TranslationTexts { get; set; }
    }
}
