namespace Telbera.MobileAction.DAL
{
    public partial class AspUserClaim
    {
        public int Id { get; set; }
        public string UserId { get; set; }
        public string ClaimType { get; set; }
        public string ClaimValue { get; set; }

        /// <summary>
        /// Virtual, so a derived proxy class can override this navigation property.
        /// </summary>
        public virtual AspUser AspUser { get; set; }
    }
}
