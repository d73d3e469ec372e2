/*
 * Checks that an entered value is not among a given set of system ids, for a WPF binding. The
 * constructor copies the ids into a new list, with null giving an empty list. Validate passes only
 * a non-null value whose string form is absent from that list, compared case-sensitively;
 * otherwise it reports the uniqueness message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using AddoFndWPF.Metadata.Validation.Rules;

namespace Telbera.Cloud.General
{
    public class UniqueSystemIdValidationRule : AddoValidationRule
    {
        public UniqueSystemIdValidationRule(IEnumerable<string> systemIds)
        {
            SystemIds = new List<string>();
            if (systemIds != null)
            {
                SystemIds.AddRange(systemIds);
            }
        }

        public List<string> SystemIds { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value != null)
            {
                if (!SystemIds.Contains(value.ToString()))
                {
                    return new ValidationResult(true, null);
                }
            }

            return new ValidationResult(false, "System ID must be unique.");
        }
    }
}
