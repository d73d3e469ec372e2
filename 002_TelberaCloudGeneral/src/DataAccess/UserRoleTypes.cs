using System;

namespace Telbera.Cloud.General.DataAccess
{
    /// <summary>
    /// Enum UserRoleTypes
    /// </summary>
    public enum UserRoleTypes
    {
        /// <summary>
        /// With no explicit values, Admin is 0 and SuperUser is 3; reordering the members changes
        /// any stored integer.
        /// </summary>
        Admin,

        SuperAdmin,

        //Normal user with no special privilages
        User,

        //Super user/user with special privileges
        SuperUser
    }
}
