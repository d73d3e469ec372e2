// Stand-in for Plugin.ContactService (CrossContactService), which is not served: this machine has no
// address book, so the contacts are read from a JSON file the host names.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;
using Plugin.ContactService.Shared;

namespace Plugin.ContactService
{
    /// <summary>
    /// The address book of this device.
    /// </summary>
    public static class CrossContactService
    {
        public static ContactServiceImplementation Current { get; } = new ContactServiceImplementation();

        /// <summary>
        /// The JSON file of the contacts, an array of { "Name", "Email", "Emails" }; none by default.
        /// </summary>
        public static string ContactsFile { get; set; }
    }

    /// <summary>
    /// Reads the contacts of <see cref="CrossContactService.ContactsFile"/>.
    /// </summary>
    public class ContactServiceImplementation
    {
        /// <summary>
        /// All contacts, an empty list when there is no file.
        /// </summary>
        public async Task<IList<Contact>> GetContactListAsync()
        {
            if (!File.Exists(CrossContactService.ContactsFile))
            {
                return new List<Contact>();
            }
            using (var stream = File.OpenRead(CrossContactService.ContactsFile))
            {
                return await JsonSerializer.DeserializeAsync<List<Contact>>(stream, new JsonSerializerOptions { PropertyNameCaseInsensitive = true })
                    ?? new List<Contact>();
            }
        }
    }
}
