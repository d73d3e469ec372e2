/*
 * Marker attribute, used bare or with a name string; exposes no properties.
 */
using System;
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public class FieldAttribute : Attribute
    {
        public FieldAttribute()
        {
        }
        
        public FieldAttribute(string name)
        {
        }
    }
}
