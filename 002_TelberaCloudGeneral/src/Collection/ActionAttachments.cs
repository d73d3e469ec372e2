/*
 * Plain data models that describe a configured action: its parameters, sort fields, flags and file
 * attachments, plus the result shapes returned after it runs. ActionResult collects
 * ActionParameter and ActionSort items, and its two Add methods create those lists on first use.
 * ActionResultInfo and ActionReturnResult are data-contract types, so only their DataMember
 * properties are serialized. The two "DecalreVariable" helpers build a variable name by adding a
 * trailing underscore, but they treat a name that already ends in "_" differently.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.General.Collection
{
    public class ActionAttachments
    {
        public List<FileAttchment> FileAttchments { get; set; }
        /// <summary>
        /// Defaults to an empty string rather than null, so callers can test its content without a
        /// null check.
        /// </summary>
        public string AttachmentSupport { get; set; } = string.Empty;

        /// <summary>
        /// Appends "_" to any non-empty name without checking what it already ends with, so "Qty"
        /// gives "Qty_" and "Qty_" gives "Qty__"; null or empty input gives an empty string.
        /// </summary>
        public string GetDecalreVariable(string variableName)
        {
            if (!string.IsNullOrEmpty(variableName))
            {
                return variableName + "_";
            }

            return string.Empty;
        }
    }

    public class PdfFieldParameter
    {
        public string FieldName { get; set; }
        public string FieldValue { get; set; }
        public string FieldType { get; set; }
        public string TextSize { get; set; }
        public string TextColor { get; set; }
    }

    public class ActionParameter
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Field Name")]
        public string FieldName { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Field Value")]
        public string FieldValue { get; set; }

        /// <summary>
        /// Computed on every read from FieldName: "Qty" gives "Qty_". A name already ending in "_"
        /// (for example "Qty_") falls through to the empty string, not the name itself, and null or
        /// empty FieldName also gives an empty string.
        /// </summary>
        public string DecalreVariable
        {
            get
            {
                if (!string.IsNullOrEmpty(FieldName))
                {
                    if (FieldName[FieldName.Length - 1].ToString() != "_")
                        return FieldName + "_";
                }

                return string.Empty;
            }
        }

        [System.ComponentModel.DataAnnotations.Display(Name = "InOut")]
        public string InOut { get; set; }

        public string DataType { get; set; }
    }

    public class ActionResult
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Action Code")]
        public string ActionCode { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Page Code")]
        public bool IsPageCode { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Library Code")]
        public bool IsLibraryCode { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Http Method")]
        public string HttpMethod { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Parameters")]
        public List<ActionParameter> Parameters { get; set; }
        [System.ComponentModel.DataAnnotations.Display(Name = "Sort Parameters")]
        public List<ActionSort> SortParameteres { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Use SQL Database")]

        public bool DbOption { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "Is Mobile Action")]
        public bool IsMobileAction { get; set; }

        public List<string> MediaFields { get; set; }

        /// <summary>
        /// Creates the Parameters list on first use, even when item is null, so after any call
        /// Parameters is non-null; null items are skipped, not added.
        /// </summary>
        public void AddParameters(ActionParameter item)
        {
            if (Parameters == null)
            {
                Parameters = new List<ActionParameter>();
            }

            if (item != null)
            {
                Parameters.Add(item);
            }
        }

        /// <summary>
        /// Same lazy-creation rule as AddParameters, but for SortParameteres: the list exists after
        /// any call, and null items are ignored.
        /// </summary>
        public void AddSortParameters(ActionSort item)
        {
            if (SortParameteres == null)
            {
                SortParameteres = new List<ActionSort>();
            }

            if (item != null)
            {
                SortParameteres.Add(item);
            }
        }
    }

    /// <summary>
    /// Serialized with DataContract rules, so only the members marked DataMember travel; the Field
    /// attributes map each one to an uppercase column-style name.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class ActionResultInfo
    {
        [Ifs.Cloud.ObjectModel.Field("ISSUCCESS")]
        [System.Runtime.Serialization.DataMember]
        public bool IsSuccess { get; set; }

        [Ifs.Cloud.ObjectModel.Field("ERRORMESSAGE")]
        [System.Runtime.Serialization.DataMember]

        public string ErrorMessage { get; set; }

        [Ifs.Cloud.ObjectModel.Field("ACTIONTYPE")]
        [System.Runtime.Serialization.DataMember]

        public string ActionType { get; set; }

        [Ifs.Cloud.ObjectModel.Field("JSONRESULTS")]
        [System.Runtime.Serialization.DataMember]
        public string JsonResults { get; set; }

        [Ifs.Cloud.ObjectModel.Field("RESULTS")]
        [System.Runtime.Serialization.DataMember]
        public List<ActionReturnResult> Results { get; set; }

        /// <summary>
        /// Results starts as an empty list, so a freshly built result can be appended to or
        /// enumerated without a null check.
        /// </summary>
        public ActionResultInfo()
        {
            Results = new List<ActionReturnResult>();
        }
    }

    [System.Runtime.Serialization.DataContract]
    public class ActionReturnResult
    {
        [System.Runtime.Serialization.DataMember]
        public List<ActionParameter> ActionParameters { get; set; }

        /// <summary>
        /// ActionParameters starts empty, so each returned row can have its parameters added
        /// straight away.
        /// </summary>
        public ActionReturnResult()
        {
            ActionParameters = new List<ActionParameter>();
        }
    }

    public class ActionSort
    {
        [System.ComponentModel.DataAnnotations.Display(Name = "Field Name")]
        public string FieldName { get; set; }

        [System.ComponentModel.DataAnnotations.Display(Name = "SortBy")]
        public string SortBy { get; set; }
    }
}
