// Stand-in for Plugin.ContactService's Contact (Plugin.ContactService.Shared), which is not served.
using System.Collections.Generic;

namespace Plugin.ContactService.Shared
{
    /// <summary>
    /// A contact of the address book.
    /// </summary>
    public class Contact
    {
        public string Name { get; set; }

        public string Email { get; set; }

        public IList<string> Emails { get; set; }
    }
}
