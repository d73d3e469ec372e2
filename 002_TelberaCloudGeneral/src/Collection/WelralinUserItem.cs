namespace Telbera.Cloud.General.Collection
{
    /// <summary>
    /// A portal user with the name of its role (user type).
    /// </summary>
    public class WelralinUserItem
    {
        public string WelralinUserId { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string UserTypeId { get; set; }
        public string UserTypeName { get; set; }
        public bool RiskLibrary { get; set; }
    }
}
