/*
 * Holds the state of one page of a configured app: its app and page items, a cache, the parent
 * view model, and lists of action parameters, results, previous parameters, system data and PDF
 * fields. PageTitle picks the title text by a fixed order of fallbacks. The constructor fills
 * SystemData from two fixed entries in demo mode or from QuickAccess otherwise, and it starts with
 * empty parameter and result lists. The field AttachmentPanel_DOC_NO is handled apart: its values
 * are folded into one comma-separated entry and taken out one at a time, while every other field
 * is its own entry, removed by name and value.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.Common.Extensions;
using Telbera.MobileAction.Code;
using Telbera.MobileAction.DataModels.LocalEntity;
using Telbera.MobileAction.Views;
using System.Collections.Generic;

namespace Telbera.MobileAction.ViewModels
{
    public class AppBaseViewModel
    {
        #region properties for user inputs

        /// <summary>
        /// Joins and splits the values gathered in the AttachmentPanel_DOC_NO entry, for example
        /// "A1,A2".
        /// </summary>
        public const string ParameterSeparator = ",";
        public string TopText { get; set; } = string.Empty;
        /// <summary>
        /// The quoted null marker; AddParameters drops an incoming value equal to it once any
        /// parameter's value already contains it, so the marker is not appended twice.
        /// </summary>
        public string DefaultAttachmentPanel_DOC_NO = "'null'";

        /// <summary>
        /// On the app main page, with AppItem set, the order is TopText, the app's main page title,
        /// the second page title after SafeTrim, the page title after SafeTrim, then the app name
        /// after SafeTrim; elsewhere, with PageItem set, it is TopText, the second page title, the
        /// page title, then empty. A missing AppItem or PageItem gives an empty title.
        /// </summary>
        public string PageTitle
        {
            get
            {
                if (IsAppMainPage)
                {
                    if (AppItem != null)
                    {
                        if (!string.IsNullOrEmpty(TopText))
                        {
                            return TopText;
                        }
                        else if (!string.IsNullOrEmpty(AppItem?.AddoAppMainPageTitle))
                        {
                            return AppItem.AddoAppMainPageTitle;
                        }
                        else if (!string.IsNullOrEmpty(PageItem?.AddoPageTitle2.SafeTrim()))
                        {
                            return PageItem?.AddoPageTitle2.SafeTrim();
                        }
                        else if (!string.IsNullOrEmpty(PageItem?.AddoPageTitle.SafeTrim()))
                        {
                            return PageItem?.AddoPageTitle.SafeTrim();
                        }
                        else
                        {
                            return AppItem?.AddoAppName.SafeTrim() ?? string.Empty;
                        }
                    }
                }
                else
                {
                    if (PageItem != null)
                    {
                        if (!string.IsNullOrEmpty(TopText))
                        {
                            return TopText;
                        }
                        else if (!string.IsNullOrEmpty(PageItem.AddoPageTitle2.SafeTrim()))    // 2022.4.7 to support custom message same as original title
                        {
                            return PageItem.AddoPageTitle2.SafeTrim();
                        }
                        else if (!string.IsNullOrEmpty(PageItem.AddoPageTitle.SafeTrim()))
                        {
                            return PageItem.AddoPageTitle.SafeTrim();
                        }
                        else
                        {
                            return string.Empty;
                        }
                    }
                }

                return string.Empty;
            }
        }
        public PageCache PageCache { get; set; } = new PageCache(); // to hold processed customizations

        public AddoAppItem AppItem { get; set; } = null;

        public AddoPageItem PageItem { get; set; } = null;  // null in case of AddoApp Main Page

        public MasterDetailMainPage Page { get; set; }

        public CustomPage CustomPageItem { get; set; } = null;

        public AppBaseViewModel ParentAppBase { get; set; }

        public List<ActionParameter> Parameters { get; set; }

        public List<ActionReturnResult> Results { get; set; }

        public List<ActionParameter> PreviousParameters { get; set; }

        public List<ActionParameter> SystemData { get; set; }

        public List<PdfParameter> PdfFields { get; set; }

        public bool IsChildElement { get; set; } = false;

        public bool IsAppMainPage { get; set; } = false;
        #endregion

        #region methods

        public AppBaseViewModel()
        {
            // Demo mode supplies AO and AppUser with the value Demo as inputs instead of reading
            // system data from QuickAccess.
            if (Application.Instance.IsDemo)
                SystemData = new List<ActionParameter> {
                    new ActionParameter{ FieldName = "AO", FieldValue = "Demo", InOut = InOutType.In.ToString()},
                    new ActionParameter{ FieldName = "AppUser", FieldValue = "Demo" , InOut = InOutType.In.ToString()},
                };
            else
                SystemData = QuickAccess.GetSystemData();

            Results = new List<ActionReturnResult>();
            Parameters = new List<ActionParameter>();
        }
        public void SetParamenters(List<ActionParameter> paramenters)
        {
            // A null list becomes empty so Find and Add never meet null; a given list is kept by
            // reference, so later additions also show in the caller's list.
            Parameters = paramenters ?? new List<ActionParameter>();
        }

        public void AddParameters(ActionParameter parameter)
        {
            if (Parameters is null)
            {
                Parameters = new List<ActionParameter>();
            }

            // Values for this field accumulate in one entry: with an entry holding "A1", adding
            // "A2" leaves "A1,A2". An entry whose value is empty does not absorb the new value,
            // and the parameter is added as a further entry.
            if (parameter.FieldName == "AttachmentPanel_DOC_NO")
            {
                if (Parameters.Find(x => x.FieldValue.Contains(DefaultAttachmentPanel_DOC_NO))?.FieldValue != null)
                    if (parameter.FieldValue == DefaultAttachmentPanel_DOC_NO)
                        return;
                var exist = Parameters.Find(x => x.FieldName == parameter.FieldName);
                if (exist != null && !string.IsNullOrEmpty(exist.FieldValue))
                {
                    var currentValue = exist.FieldValue;
                    exist.FieldValue = currentValue + ParameterSeparator + parameter.FieldValue;
                }
                else
                {
                    Parameters.Add(parameter);
                }
            }
            else
            {
                // Other fields are appended without any check for duplicates.
                Parameters.Add(parameter);
            }

        }

        public void AddPreviousParameters(ActionParameter parameter)
        {
            if (PreviousParameters is null)
            {
                PreviousParameters = new List<ActionParameter>();
            }

            // The list is created on first use and entries are appended as given, with no
            // duplicate check.
            PreviousParameters.Add(parameter);
        }


        public void AddResults(List<ActionReturnResult> results)
        {
            // Replaces the whole list rather than appending, so earlier results are dropped.
            Results = new List<ActionReturnResult>();
            Results.AddRange(results);
        }
        public void AddResult(ActionReturnResult result)
        {
            // Unlike AddResults, this keeps existing results and only creates the list when it is
            // null.
            Results = Results??new List<ActionReturnResult>();
            Results.Add(result);
        }
        public void RemoveParameters(ActionParameter parameter)
        {
            if (parameter.FieldName == "AttachmentPanel_DOC_NO")
            {

                // The entry is matched by a name that contains the field name, not by equality.
                var Field = Parameters.Find(x => x.FieldName.Contains(parameter.FieldName));
                if (Field != null)
                {
                    var currentValue = Field.FieldValue;
                    var ResultArray = Field.FieldValue.Split(ParameterSeparator);
                    // A lone value equal to the one removed leaves the entry with an empty value;
                    // the entry itself stays in the list.
                    if (ResultArray.Length == 1 && ResultArray[0] == parameter.FieldValue)
                    {
                        string newValue = currentValue.Replace(parameter.FieldValue, string.Empty);
                        Field.FieldValue = newValue;
                        return;
                    }
                    else if (ResultArray.Length > 0 && ResultArray[0] == parameter.FieldValue)
                    {
                        // When the value is first in a longer list, its text plus the separator is
                        // cut out, so "A1,A2" minus "A1" leaves "A2".
                        string newValue = currentValue.Replace(parameter.FieldValue + ParameterSeparator, string.Empty);
                        Field.FieldValue = newValue;
                        return;
                    }
                    else if (ResultArray.Length <= 0 && ResultArray[0] == parameter.FieldValue)
                    {
                        string newValue = currentValue.Replace(parameter.FieldValue, string.Empty);
                        Field.FieldValue = newValue;
                        return;
                    }
                    else
                    {
                        // Otherwise the list is split, the first element equal to the value is
                        // removed and the rest rejoined: "A1,A2,A3" minus "A2" gives "A1,A3", and
                        // a value not in the list leaves it unchanged.
                        var remaining = new List<string>(ResultArray);
                        remaining.Remove(parameter.FieldValue);
                        string newValue = string.Join(ParameterSeparator, remaining);
                        Field.FieldValue = newValue;
                        return;
                    }
                }
            }
            else
            {
                // Other fields need both name and value to match, and only the first such entry is
                // removed; no match leaves the list as is.
                var Field = Parameters.Find(x => x.FieldName == parameter.FieldName && x.FieldValue == parameter.FieldValue);
                
                if (Parameters is not null && Field is not null)
                {
                    Parameters.Remove(Field);
                    return;
                }
            }
        }
        #endregion
    }
}
