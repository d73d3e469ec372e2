/*
 * Holds a user group's int id, its name (passed through SafeTrim on assignment) and a byte flag
 * GroupActive that this class stores without checking.
 */
using System.ComponentModel.DataAnnotations;

namespace Telbera.Cloud.General.Models.Items
{
    public class IFSUserGroupItem
    {
        private string _ifsUserGroupName;

        public int IFSUserGroupId { get; set; }

        public string IFSUserGroupName
        {
            get { return _ifsUserGroupName; }
            set => _ifsUserGroupName = value.SafeTrim();
        }

        public byte GroupActive { get; set; }
    }
}
