namespace Telbera.MobileAction.Code
{
    /// <summary>
    /// Values that a build for one customer fixes in place of the user's choice; null leaves the
    /// choice to the user and the cloud's configuration.
    /// </summary>
    public static class CustomerRelatedConstants
    {
        public const string HardcodedCloudUrl = null;

        public const string HardcodedSystemId = null;

        public const string HardcodedTheme = null;

        public const string HardcodedAppTitle = null;
    }
}
