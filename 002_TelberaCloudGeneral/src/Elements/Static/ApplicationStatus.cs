using System;

namespace Telbera.Cloud.General.Elements.Static
{
    /// <summary>
    /// Enum ApplicationStatus
    /// </summary>
    public enum ApplicationStatus { New, Active, Inactive, Updated, Deleted, Hidden }
}
