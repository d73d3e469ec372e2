/*
 * Identifies system data; Version is the only member, value 0.
 */
using System;

namespace Telbera.Cloud.General.Elements.Static
{
    public enum SystemDataId
    {
        Version
    }
}
