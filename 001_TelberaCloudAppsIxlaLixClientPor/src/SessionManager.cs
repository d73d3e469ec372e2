/*
 * Holds one shared session identifier; having a non-empty one is what counts as authenticated.
 */
namespace Telbera.Cloud.Apps.IxlaLix.Client.Portable
{
    public class SessionManager
    {
        private static SessionManager _instance;
        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public static SessionManager Instance => _instance ?? (_instance = new SessionManager());

        public virtual string SessionId { get; set; }

        /// <summary>
        /// An empty string counts as unauthenticated, like null.
        /// </summary>
        public bool IsAuthenticate => !string.IsNullOrEmpty(SessionId);

        public void ClearSession() => SessionId = null;
    }
}
