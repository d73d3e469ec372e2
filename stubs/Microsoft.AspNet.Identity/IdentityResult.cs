// Stand-in for ASP.NET Identity 2's IdentityResult (Microsoft.AspNet.Identity), which is not served.
using System.Collections.Generic;

namespace Microsoft.AspNet.Identity
{
    /// <summary>
    /// The outcome of an identity operation: success, or the errors that refused it.
    /// </summary>
    public class IdentityResult
    {
        /// <summary>
        /// A failed result carrying the given errors.
        /// </summary>
        public IdentityResult(params string[] errors)
        {
            Errors = errors ?? new string[0];
        }

        private IdentityResult(bool success)
        {
            Succeeded = success;
            Errors = new string[0];
        }

        public static IdentityResult Success { get; } = new IdentityResult(true);

        public bool Succeeded { get; private set; }
        public IEnumerable<string> Errors { get; private set; }
    }
}
