namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// Whether a user is signed in: set by the sign-in and the main page, cleared by logout.
    /// </summary>
    public static class Config
    {
        public static bool loginStatus { get; set; }
    }
}
