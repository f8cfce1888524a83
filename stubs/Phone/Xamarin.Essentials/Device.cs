// Stand-in for Xamarin.Essentials on the phone: the device's model and OS version, the app's files folder and the
// address book, from the phone's settings (Phone.PhoneDevice).
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Phone;

namespace Xamarin.Essentials
{
    public enum DeviceType
    {
        Physical = 1,
        Virtual = 2
    }

    public static class DeviceInfo
    {
        public static string Model => PhoneDevice.Model;

        public static string VersionString => PhoneDevice.OSVersion;

        public static DeviceType DeviceType => DeviceType.Physical;
    }

    public static class FileSystem
    {
        public static string AppDataDirectory => PhoneDevice.StorageFolder;
    }

    public class ContactPhone
    {
        internal ContactPhone(string phoneNumber) { PhoneNumber = phoneNumber; }

        public string PhoneNumber { get; }
    }

    public class Contact
    {
        internal Contact(string displayName, string phoneNumber)
        {
            DisplayName = displayName;
            Phones = new List<ContactPhone> { new ContactPhone(phoneNumber) };
        }

        public string DisplayName { get; }

        public List<ContactPhone> Phones { get; }
    }

    public static class Contacts
    {
        // As the real one: the address book needs the contacts permission.
        public static async Task<IEnumerable<Contact>> GetAllAsync(CancellationToken cancellationToken = default)
        {
            if (await Permissions.CheckStatusAsync<Permissions.ContactsRead>() != PermissionStatus.Granted)
                throw new PermissionException(nameof(Permissions.ContactsRead) + " permission was not granted");
            return PhoneDevice.AddressBook.Select(entry => new Contact(entry.Name, entry.Number)).ToList();
        }
    }
}
