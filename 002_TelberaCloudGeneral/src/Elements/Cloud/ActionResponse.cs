/*
 * Outcome of one action: success flag, error message, action type, and results both as raw JSON
 * text and as a typed list.
 */
using System.Collections.Generic;
using Telbera.Cloud.General.Collection;

namespace Telbera.Cloud.General.Elements.Cloud
{
    public class ActionResponse
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
        public string ActionType { get; set; }
        public string JsonResults { get; set; }
        public List<ActionReturnResult> Results { get; set; }
    }
}
