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
