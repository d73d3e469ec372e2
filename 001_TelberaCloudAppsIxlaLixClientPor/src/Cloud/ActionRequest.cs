/*
 * Request model for an action call. It holds an action code, page and library flags, an HTTP
 * method, a DB option, media field names, and lists of parameters and sort entries, each tagged
 * with a Field or ChildResourceField attribute. The Add helpers create the lists on demand, so
 * callers can append without creating them first.
 */
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models;
using Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt;
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Cloud
{
	public class ActionRequest
	{
		[Field("ACTIONCODE")]
		public string ActionCode { get; set; }
		[Field("PageCode")]
		public bool IsPageCode { get; set; }
		[Field("LibraryCode")]
		public bool IsLibraryCode { get; set; }
		[Field("HTTPMETHOD")]
		public string HttpMethod { get; set; }
		[ChildResourceField]
		public List<ActionParameter> Parameters { get; set; }
		[ChildResourceField]
		public List<ActionSort> SortParameteres { get; set; }
		[Field("DBOPTION")]
		public short DbOption { get; set; }
		[Field("MediaFields")]
		public List<string> MediaFields { get; set; }
		/// <summary>
		/// Parameters is created on first use even when item is null, so it is non-null after any
		/// call. Null items are skipped and duplicates are kept.
		/// </summary>
		public void AddParameters(ActionParameter item)
		{
			if (Parameters == null) { Parameters = new List<ActionParameter>(); }
			if (item != null) { Parameters.Add(item); }
		}
		public void AddParameters(List<ActionParameter> items)
		{
			if (Parameters == null) { Parameters = new List<ActionParameter>(); }
			if (items != null) { Parameters.AddRange(items); }
		}
		public void AddSortParameters(ActionSort item)
		{
			if (SortParameteres == null) { SortParameteres = new List<ActionSort>(); }
			if (item != null) { SortParameteres.Add(item); }
		}
		public void AddSortParameters(List<ActionSort> items)
		{
			if (SortParameteres == null) { SortParameteres = new List<ActionSort>(); }
			if (items != null) { SortParameteres.AddRange(items); }
		}
		/// <summary>
		/// This property has no Field attribute and starts as true.
		/// </summary>
		public bool IsValidated { get; set; } = true;
	}
}
