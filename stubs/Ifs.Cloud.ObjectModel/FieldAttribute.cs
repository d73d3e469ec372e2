// Stand-in for the IFS cloud object model's FieldAttribute (Ifs.Cloud.ObjectModel), which is not served.
using System;

namespace Ifs.Cloud.ObjectModel
{
    /// <summary>
    /// Names the field a property maps to in the object model.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldAttribute : Attribute
    {
        public string Name { get; }

        public FieldAttribute(string name)
        {
            Name = name;
        }
    }
}
