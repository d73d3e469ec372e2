/*
 * Turns the members of an enum type into a list of their names.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telbera.Cloud.General.Elements
{
    public class QuickElement
    {
        /// <summary>
        /// convert enum elemets iinto list.
        /// </summary>
        public static List<string> GetEnumAsList<T>()
        {
            // Names come in the order Enum.GetValues returns, which is sorted by underlying value.
            // If T is not an enum, Enum.GetValues throws ArgumentException.
            return Enum.GetValues(typeof(T)).Cast<T>().Select(x => x.ToString()).ToList();
        }

    }
}
