/*
 * One role with a string Id and Name, holding the set of AspUser entities in it, started empty by
 * the constructor.
 */
using System.Collections.Generic;

namespace Telbera.MobileAction.DAL
{
    public partial class AspRole
    {
        public AspRole()
        {
            this.AspUsers = new HashSet<AspUser>();
        }

        public string Id { get; set; }
        public string Name { get; set; }

        public virtual ICollection<AspUser> AspUsers { get; set; }
    }
}
