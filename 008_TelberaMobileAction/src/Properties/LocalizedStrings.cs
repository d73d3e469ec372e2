namespace Telbera.MobileAction.Properties
{
    /// <summary>
    /// This class allows you to access the application resources in Forms XAML.
    /// </summary>

    public class LocalizedStrings
    {
        /// <summary>
        /// One shared Resources object serves every binding.
        /// </summary>
        private static readonly Resources Instance = new Resources();

        /// <summary>
        /// Instance property so XAML bindings can reach the static resources.
        /// </summary>
        public Resources Resources => Instance;
    }
}
