/*
 * Action definition shaped like ActionRequest, except that DbOption is a bool rather than a short
 * and an IsMobileAction flag is added. The list helpers behave the same way.
 */
using System.Collections.Generic;

namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable.Models.ServiceMgt
{
	public class ActionResult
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
		public bool DbOption { get; set; }
		[Field("IsMobileAction")]
		public bool IsMobileAction { get; set; }
		[Field("MediaFields")]
		public List<string> MediaFields { get; set; }
		/// <summary>
		/// Like every Add helper here, this leaves Parameters non-null after any call. A null item
		/// adds nothing.
		/// </summary>
		public void AddParameters(ActionParameter item)
		{
			if (Parameters == null) { Parameters = new List<ActionParameter>(); }
			if (item != null) { Parameters.Add(item); }
		}
		/// <summary>
		/// AddRange appends the given entries in order, including any null elements; a null list
		/// adds nothing.
		/// </summary>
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
		/// Starts as true and carries no Field attribute.
		/// </summary>
		public bool IsValidated { get; set; } = true;
	}
}
