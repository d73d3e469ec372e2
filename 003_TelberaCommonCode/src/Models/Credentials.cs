namespace Telbera.Common.Models
{
    /// <summary>
    /// What a user signs in with; a login form overrides the properties to react to changes.
    /// </summary>
    public class Credentials
    {
        public virtual string CloudUrl { get; set; }

        public virtual string SystemId { get; set; }

        public virtual string Username { get; set; }

        public virtual string Password { get; set; }

        public virtual string DeviceId { get; set; }

        public virtual string ConnAction { get; set; }
    }
}
