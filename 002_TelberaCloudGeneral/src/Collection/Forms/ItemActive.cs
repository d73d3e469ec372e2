using System;

namespace Telbera.Cloud.General.Collection.Forms
{
    /// <summary>
    /// Enum ItemActive
    /// </summary>
    public enum ItemActive { Active = 1, Inactive = 0 };
}
