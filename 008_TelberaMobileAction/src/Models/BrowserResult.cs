/*
 * Carries a response and an error string; IsError reports whether Error is present.
 */
using Telbera.Common.Extensions;

namespace Telbera.MobileAction.Models
{
	public class BrowserResult
	{
        public string Response { get; set; }
        public string Error { get; set; }

        public bool IsError => Error.IsPresent();
    }
}
