/*
 * Holds a page's details together with the action parameters sent to it and the results it
 * returns. The list helpers create missing lists on demand. The plural result helper starts a new
 * list instead of appending to the existing one.
 */
using System.Collections.Generic;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using Telbera.MobileAction.DataModels.LocalEntity;

namespace Telbera.MobileAction.Code
{
    public class PageParameters
    {
        public WelralinPageItem PageDetails { get; set; }

        public List<ActionParameter> Parameters { get; set; }
        public List<ActionReturnResult> Results { get; set; }

        public void SetParamenters(List<ActionParameter> paramenters)
        {
            // A null argument is stored as an empty list, so Parameters is never left null by this
            // call.
            Parameters = paramenters ?? new List<ActionParameter>();
        }

        public void AddParameters(ActionParameter parameter)
        {
            if (Parameters == null)
            {
                Parameters = new List<ActionParameter>();
            }

            Parameters.Add(parameter);
        }

        public void AddResults(List<ActionReturnResult> results)
        {
            // Any earlier results are discarded. AddRange throws if results is null, and Results
            // is then left as an empty list.
            Results = new List<ActionReturnResult>();
            Results.AddRange(results);
        }

        public void AddResult(ActionReturnResult result)
        {
            // The list is created only when it is still null, so repeated calls append.
            Results ??= new List<ActionReturnResult>();
            Results.Add(result);
        }
    }
}
