/*
 * Merges lists of parameter models keyed by their trimmed FieldName, compared case-sensitively.
 * The ActionParameter and RequestParameter merges start from the new list, append to it and return
 * it, skipping names it already holds when replaceExisting is set. AddPdfParameters instead
 * updates the receiving list in place. The first three methods treat a null list as empty.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common;
using Telbera.Common.Code;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.Models;
using Telbera.MobileAction.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static System.Convert;

namespace Telbera.MobileAction.Extensions
{
    public static class CustomExtensions
    {
        /// <summary>
        /// Returns newParamenters, or a new empty list if it was null, with the entries of
        /// parameters appended, so the caller's new list itself grows. With replaceExisting, an
        /// entry is appended only if no entry already in the result has the same trimmed name. New
        /// entries therefore win, and duplicates inside parameters collapse too. Example: new [A]
        /// and parameters [A, B, B] give [A, B]; without the flag they give [A, A, B, B].
        /// </summary>
        public static List<ActionParameter> AddParameterRange(this List<ActionParameter> parameters, List<ActionParameter> newParamenters, bool replaceExisting = false)
        {
            parameters = parameters ?? new List<ActionParameter>();
            newParamenters = newParamenters ?? new List<ActionParameter>();
            var paramRetun = newParamenters;
            // With an empty receiving list nothing is appended, and the new list is returned as it
            // is.
            if(parameters.Count > 0)
            {
                foreach (var para in parameters)
                {
                    if(replaceExisting)
                    {
                        if (!paramRetun.Any(e => e.FieldName.Trim().Equals(para.FieldName.Trim())))
                            paramRetun.Add(para);
                    }
                    else
                        paramRetun.Add(para);
                }
            }
            else
                return newParamenters;
            return paramRetun;
        }

        /// <summary>
        /// Same merge as the ActionParameter overload above, for RequestParameter lists; the result
        /// is newParamenters with the entries of parameters appended.
        /// </summary>
        public static List<RequestParameter> AddParameterRange(this List<RequestParameter> parameters, List<RequestParameter> newParamenters, bool replaceExisting = false)
        {
            parameters = parameters ?? new List<RequestParameter>();
            newParamenters = newParamenters ?? new List<RequestParameter>();
            var paramRetun = newParamenters;
            if (parameters.Count > 0)
            {
                foreach (var para in parameters)
                {

                    if (replaceExisting)
                    {
                        if (!paramRetun.Any(e => e.FieldName.Trim().Equals(para.FieldName.Trim())))
                            paramRetun.Add(para);
                    }
                    else
                        paramRetun.Add(para);
                }
            }
            else
                return newParamenters;

            return paramRetun;
        }

        /// <summary>
        /// Behaves exactly like AddParameterRange for ActionParameter lists.
        /// </summary>
        public static List<ActionParameter> AddParameters(this List<ActionParameter> parameters, List<ActionParameter> newParamenters, bool replaceExisting = false)
        {
            parameters = parameters ?? new List<ActionParameter>();
            newParamenters = newParamenters ?? new List<ActionParameter>();
            var paramRetun = newParamenters;
            if (parameters.Count > 0)
            {
                foreach (var para in parameters)
                {

                    if (replaceExisting)
                    {
                        if (!paramRetun.Any(e => e.FieldName.Trim().Equals(para.FieldName.Trim())))
                            paramRetun.Add(para);
                    }
                    else
                        paramRetun.Add(para);
                }
            }
            else
                return newParamenters;
            return paramRetun;
        }

        /// <summary>
        /// Unlike the merges above, this changes and returns parameters and adds the new items to
        /// it. If either list is null or empty, the other is returned as given, and that can be
        /// null.
        /// </summary>
        public static List<PdfParameter> AddPdfParameters(this List<PdfParameter> parameters, List<PdfParameter> newParamenters, bool replace = true)
        {
            if (parameters?.Count > 0 && newParamenters?.Count > 0)
            {
                foreach (var para in newParamenters)
                {
                    // New entries without a name are dropped.
                    if(!String.IsNullOrEmpty(para.FieldName))
                    {
                        // If no entry has this name yet, the new entry is appended.
                        if (!parameters.Any(e => e.FieldName.Trim().Equals(para.FieldName.Trim())))
                            parameters.Add(para);
                        else if (replace)
                        {
                            // Only the first entry with this name is updated, and it is updated in
                            // place, so its position and any fields not copied here stay as they
                            // were. Later duplicates are left untouched. Without replace, the new
                            // entry is appended beside the old one instead.
                            var tmp = parameters.First(e => e.FieldName.Trim().Equals(para.FieldName.Trim()));
                            tmp.FieldValue = para.FieldValue;
                            tmp.FieldType = para.FieldType;
                            tmp.TextSize = para.TextSize;
                            tmp.TextColor = para.TextColor;
                            tmp.IsValid = para.IsValid;
                        }
                        else
                            parameters.Add(para);
                    }
                }
            }
            else
                return parameters?.Count > 0 ? parameters : newParamenters;
            return parameters;
        }
    }
}
