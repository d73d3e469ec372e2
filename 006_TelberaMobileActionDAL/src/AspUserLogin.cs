namespace Telbera.MobileAction.DAL
{
    public partial class AspUserLogin
    {
        public string LoginProvider { get; set; }
        public string ProviderKey { get; set; }
        public string UserId { get; set; }

        /// <summary>
        /// Virtual, so a derived proxy class can override this navigation property.
        /// </summary>
        public virtual AspUser AspUser { get; set; }
    }
}
